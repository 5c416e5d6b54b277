namespace EvreTix.Common
{
    /// <summary>
    /// Turns form text, query values and data cells into numbers and dates; null, empty or bad
    /// text gives 0 (CDate: the current time).
    /// </summary>
    public static class DataConverter
    {
        public static int CLng(object value)
        {
            int result;
            return (value != null && int.TryParse(value.ToString(), out result)) ? result : 0;
        }

        public static double CDouble(object value)
        {
            double result;
            return (value != null && double.TryParse(value.ToString(), out result)) ? result : 0;
        }

        public static float CFloat(object value)
        {
            float result;
            return (value != null && float.TryParse(value.ToString(), out result)) ? result : 0;
        }

        public static System.DateTime CDate(object value)
        {
            System.DateTime result;
            return (value != null && System.DateTime.TryParse(value.ToString(), out result)) ? result : System.DateTime.Now;
        }
    }
}
