namespace EvreTix.Common
{
    public enum FsoMethod
    {
        File
    }

    /// <summary>
    /// File work on physical paths.
    /// </summary>
    public static class FileSystemObject
    {
        public static bool IsExist(string path, FsoMethod method)
        {
            return System.IO.File.Exists(path);
        }

        public static void Delete(string path, FsoMethod method)
        {
            System.IO.File.Delete(path);
        }

        /// <summary>
        /// A data set of the given name, filled from the file when it exists and empty (no tables)
        /// when it does not.
        /// </summary>
        public static System.Data.DataSet ReadXML(string path, string name)
        {
            System.Data.DataSet ds = new System.Data.DataSet(name);
            if (System.IO.File.Exists(path))
            {
                ds.ReadXml(path);
            }
            return ds;
        }
    }
}
