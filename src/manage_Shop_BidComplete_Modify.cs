/// <summary>
/// Admin page that creates, edits or copies an auction record (M_Compete) for a product, and keeps
/// that auction's XML files on disk in step with the database. Page_Load checks the login and fills
/// the member-group and product lists. It then loads the record named by the cid query value and
/// picks edit, copy (Type 1) or add mode. EBtnSubmit_Click reads the form back into the record and
/// inserts or updates it. For states 1 and 3 it refreshes the shared Directory.config index
/// (EditCompeteXML) and rewrites the per-auction file (GetCompeteXml, SaveXml); for state 2 it
/// deletes that file. Hidden fields carry cid, NodeID, ModeID, Type, stock and the file name from
/// the first request to the postback.
/// </summary>
public class manage_Shop_BidComplete_Modify : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected System.Web.UI.WebControls.Label txttitle;
    protected System.Web.UI.WebControls.Label Label1;
    protected System.Web.UI.WebControls.DropDownList productid;
    protected System.Web.UI.WebControls.Label proname;
    protected System.Web.UI.WebControls.HiddenField cids;
    protected System.Web.UI.WebControls.HiddenField NodeID;
    protected System.Web.UI.WebControls.HiddenField ModeID;
    protected System.Web.UI.WebControls.HiddenField hfType;
    protected System.Web.UI.WebControls.HiddenField hffilename;
    protected System.Web.UI.WebControls.TextBox txtStime;
    protected System.Web.UI.WebControls.TextBox txtEtime;
    protected System.Web.UI.WebControls.HiddenField stock;
    protected System.Web.UI.HtmlControls.HtmlSelect autoCom;
    protected System.Web.UI.HtmlControls.HtmlInputText txtBidNum;
    protected System.Web.UI.HtmlControls.HtmlGenericControl tiptime;
    protected System.Web.UI.WebControls.TextBox txtSpTime;
    protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator3;
    protected System.Web.UI.WebControls.DropDownList ddlAucType;
    protected System.Web.UI.WebControls.TextBox txtPostPrice;
    protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator5;
    protected System.Web.UI.WebControls.TextBox txtTimeTop;
    protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator2;
    protected System.Web.UI.WebControls.TextBox txtPru;
    protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator4;
    protected System.Web.UI.WebControls.TextBox txtOrderBy;
    protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
    protected System.Web.UI.WebControls.TextBox txtDepVal;
    protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator9;
    protected System.Web.UI.WebControls.TextBox txtAddPrice;
    protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator6;
    protected System.Web.UI.WebControls.TextBox txtTimedown;
    protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator19;
    protected System.Web.UI.WebControls.RadioButtonList rdo;
    protected System.Web.UI.HtmlControls.HtmlSelect ddlAucExecType;
    protected System.Web.UI.WebControls.TextBox txtAmaNum;
    protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator15;
    protected System.Web.UI.WebControls.TextBox TextBox13;
    protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator20;
    protected System.Web.UI.WebControls.TextBox txtAddMShPrice;
    protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator7;
    protected System.Web.UI.WebControls.TextBox TextBox12;
    protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator17;
    protected System.Web.UI.WebControls.TextBox txtNoticeTime;
    protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator18;
    protected System.Web.UI.WebControls.DropDownList usertype;
    protected System.Web.UI.WebControls.TextBox txtgumaxprice;
    protected System.Web.UI.WebControls.RadioButtonList rbstate;
    protected System.Web.UI.WebControls.TextBox TextBox11;
    protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator8;
    protected System.Web.UI.WebControls.RadioButtonList RadioButtonList1;
    protected System.Web.UI.WebControls.Button EBtnSubmit;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    /// <summary>
    /// Business-layer helpers, created per page instance and used by every handler below.
    /// </summary>
    private EvreTix.BLL.B_Product pll = new EvreTix.BLL.B_Product();
    private EvreTix.BLL.B_Admin badmin = new EvreTix.BLL.B_Admin();
    private EvreTix.BLL.B_Compete bcompete = new EvreTix.BLL.B_Compete();
    private EvreTix.BLL.B_User bu = new EvreTix.BLL.B_User();
    private EvreTix.BLL.B_Group bgroup = new EvreTix.BLL.B_Group();
    /// <summary>
    /// Typed view of the request's profile, cast from Context.Profile.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile {
        get {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    /// <summary>
    /// Typed view of the running application object, cast from Context.ApplicationInstance.
    /// </summary>
    protected ASP.global_asax ApplicationInstance {
        get {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
    protected void Page_Load(object sender, System.EventArgs e) {
        // The login check runs on every request, postbacks included, before any data is read or
        // written.
        this.badmin.CheckIsLogin();
        // The form is filled only on the first request. On postback the controls keep the values
        // the user edited, and the submit handler reads those values.
        if ((this.IsPostBack == false)) {
            // Both lists are bound before the record is loaded, so the later SelectedValue
            // assignments to usertype and productid find matching items.
            this.BindUserGroup();
            this.GetProduct();
            // cid picks the auction record. ModelID and Type are copied into hidden fields so the
            // submit handler reads them from the form.
            int cid = EvreTix.Common.DataConverter.CLng(this.Request.QueryString["cid"]);
            this.ModeID.Value = this.Request.QueryString["ModelID"];
            this.hfType.Value = this.Request.QueryString["Type"];
            // A record with ID above 0 means edit or copy mode. Anything else falls to add mode in
            // the final else branch.
            EvreTix.Model.M_Compete mcomplete = this.bcompete.GetSelect(cid);
            if (((mcomplete != null) 
                        && (mcomplete.ID > 0))) {
                EvreTix.Model.M_Product mproinfo = this.pll.GetproductByid(mcomplete.ShopId);
                // When the product is found, the dropdown is hidden and the name is shown as a
                // label. productid is still set, so copy mode can read ShopId from it on submit.
                if (((mproinfo != null) 
                            && (mproinfo.ID > 0))) {
                    this.productid.Visible = false;
                    this.proname.Visible = true;
                    this.proname.Text = mproinfo.Proname;
                    this.productid.SelectedValue = mproinfo.ID.ToString();
                    // Stock goes into a hidden field. productid_SelectedIndexChanged refreshes it
                    // when a product is picked in add mode.
                    this.stock.Value = mproinfo.Stock.ToString();
                }
                this.cids.Value = mcomplete.ID.ToString();
                // Each stored value is written back into its form control as text. The submit
                // handler converts these controls back in the same pairing, so a field added here
                // needs a matching line there.
                this.TextBox12.Text = mcomplete.AddMPointVal.ToString();
                this.txtAddMShPrice.Text = mcomplete.AddMShPrice.ToString();
                this.txtAddPrice.Text = mcomplete.AddPrice.ToString();
                this.ddlAucExecType.Value = mcomplete.AucExecType.ToString();
                this.ddlAucType.SelectedValue = mcomplete.AucType.ToString();
                this.txtNoticeTime.Text = mcomplete.NoticeTime.ToString();
                this.txtPostPrice.Text = mcomplete.PostPrice.ToString();
                this.txtBidNum.Value = mcomplete.ShopNum.ToString();
                // With more than one item in the lot (ShopNum above 1), the interval caption
                // changes to the wait before the next round enters bidding.
                if ((mcomplete.ShopNum > 1)) {
                    this.tiptime.InnerHtml = "下一期进入竞拍间隔时间：";
                }
                this.txtSpTime.Text = mcomplete.SperTime.ToString();
                this.txtTimedown.Text = mcomplete.Timedown.ToString();
                this.txtAmaNum.Text = mcomplete.Times.ToString();
                this.txtDepVal.Text = mcomplete.DepVal.ToString();
                this.usertype.SelectedValue = mcomplete.UserType;
                this.TextBox13.Text = mcomplete.AddMTimesCount.ToString();
                this.txtStime.Text = mcomplete.BegionTime.ToString();
                this.txtEtime.Text = mcomplete.EndTime.ToString();
                this.TextBox11.Text = mcomplete.InitPrice.ToString();
                // autoCom and ddlAucExecType are HTML selects, so they are set through Value, not
                // SelectedValue.
                this.autoCom.Value = mcomplete.AutoAction.ToString();
                this.txtTimeTop.Text = mcomplete.TimeTop.ToString();
                this.rdo.SelectedValue = mcomplete.isStarSec.ToString();
                // The stored XML file name goes into a hidden field. The submit handler reuses it
                // only in edit mode.
                this.hffilename.Value = mcomplete.CompeteXmlName;
                this.txtgumaxprice.Text = mcomplete.GuMaxPrice.ToString();
                this.txtPru.Text = mcomplete.Pruse.ToString();
                this.RadioButtonList1.SelectedValue = mcomplete.GuessXML;
                // The starting price is locked when editing an existing auction. Copy and add
                // modes unlock it below.
                this.TextBox11.Enabled = false;
                // Type 1 means copy: the record serves as a template for a new auction. Any other
                // Type edits it in place, and only then is rbstate preset from the stored state.
                if ((EvreTix.Common.DataConverter.CLng(this.hfType.Value) != 1)) {
                    this.txttitle.Text = "修改竞拍商品";
                    this.Label1.Text = "修改竞拍商品";
                    this.rbstate.SelectedValue = mcomplete.ComState.ToString();
                }
                else {
                    // Clearing the file name makes the submit handler generate a new XML file, so
                    // the copy never writes into the source auction's file. The starting price
                    // resets to 0 and becomes editable.
                    this.hffilename.Value = "";
                    this.txttitle.Text = "添加为新拍品";
                    this.Label1.Text = "添加为新拍品";
                    this.TextBox11.Text = "0";
                    this.TextBox11.Enabled = true;
                }
            }
            else {
                // Add mode: no record was found, so the product dropdown is shown for selection
                // and no file name is carried over.
                this.txttitle.Text = "添加竞拍商品";
                this.Label1.Text = "添加竞拍商品";
                this.hffilename.Value = "";
                this.productid.Visible = true;
                this.proname.Visible = false;
                this.TextBox11.Enabled = true;
            }
        }
    }
    /// <summary>
    /// Fills the product dropdown with the products of the node given by the NodeID query value,
    /// and stores that node in a hidden field for the insert paths. Rows are cut down to ID and
    /// Proname and put into a Hashtable keyed by ID. Hashtable.Add throws on a repeated ID, and the
    /// dropdown order follows the Hashtable's enumeration order, not the row order.
    /// </summary>
    private void GetProduct() {
        int nodeid = EvreTix.Common.DataConverter.CLng(this.Request.QueryString["NodeID"]);
        this.NodeID.Value = nodeid.ToString();
        System.Data.DataTable DT = this.pll.GetProductAll(nodeid);
        System.Data.DataTable DtProduct = DT.DefaultView.ToTable(false, new string[] {
                    "ID",
                    "Proname"});
        System.Collections.Hashtable hash = new System.Collections.Hashtable();
        foreach (System.Data.DataRow dr in DtProduct.Rows) {
            hash.Add(dr[0].ToString(), dr[1].ToString());
        }
        this.productid.DataSource = hash;
        // Each DictionaryEntry of the Hashtable supplies the product ID as the item value and the
        // product name as the item text.
        this.productid.DataValueField = "key";
        this.productid.DataTextField = "value";
        this.productid.DataBind();
    }
    /// <summary>
    /// Saves the form. It chooses the XML file name, copies the form fields into the record, and
    /// creates a stub file for states 1 and 3. It then takes one of three branches: copy (existing
    /// ID, Type 1) inserts a new row, edit (existing ID, other Type) updates the row, and add (no
    /// existing ID) inserts. After a successful save in state 1 or 3, the index and the per-auction
    /// file are rewritten. Last, state 2 deletes the file.
    /// </summary>
    protected void EBtnSubmit_Click(object sender, System.EventArgs e) {
        // cid comes from the hidden field filled by Page_Load. It is empty in add mode.
        int cid = EvreTix.Common.DataConverter.CLng(this.cids.Value);
        EvreTix.Model.M_Compete mcomplete = this.bcompete.GetSelect(cid);
        string FileName = "";
        // The stored file name is reused only in edit mode, and only when it is present and
        // resolves inside /Action/ActionXml/.
        if ((string.IsNullOrEmpty(this.hffilename.Value) == false) 
                    && (EvreTix.Common.DataConverter.CLng(this.hfType.Value) != 1)
                    && this.IsInActionXmlFolder(this.hffilename.Value)) {
            FileName = this.hffilename.Value;
        }
        else {
            // In copy mode, add mode, or when the stored name fails the folder check, a new file
            // name is built under /Action/ActionXml/ from function.GetFileName.
            FileName = ("/Action/ActionXml/" + EvreTix.Common.function.GetFileName() + ".xml");
        }
        mcomplete.AddMPointVal = EvreTix.Common.DataConverter.CLng(this.TextBox12.Text);
        mcomplete.AddMShPrice = EvreTix.Common.DataConverter.CDouble(this.txtAddMShPrice.Text);
        mcomplete.AddPrice = EvreTix.Common.DataConverter.CDouble(this.txtAddPrice.Text);
        // AddTime is stamped with the server time on every save, edits included.
        mcomplete.AddTime = System.DateTime.Now;
        mcomplete.AucExecType = EvreTix.Common.DataConverter.CLng(this.ddlAucExecType.Value);
        mcomplete.AucType = EvreTix.Common.DataConverter.CLng(this.ddlAucType.SelectedValue);
        mcomplete.AutoAction = EvreTix.Common.DataConverter.CLng(this.autoCom.Value);
        mcomplete.BegionTime = EvreTix.Common.DataConverter.CDate(this.txtStime.Text);
        mcomplete.DepVal = EvreTix.Common.DataConverter.CLng(this.txtDepVal.Text);
        mcomplete.EndTime = EvreTix.Common.DataConverter.CDate(this.txtEtime.Text);
        mcomplete.NoticeTime = EvreTix.Common.DataConverter.CDouble(this.txtNoticeTime.Text);
        mcomplete.PostPrice = EvreTix.Common.DataConverter.CDouble(this.txtPostPrice.Text);
        // txtBidNum is an HTML input, so its text is read through Value.
        mcomplete.ShopNum = EvreTix.Common.DataConverter.CLng(this.txtBidNum.Value);
        mcomplete.SperTime = EvreTix.Common.DataConverter.CDouble(this.txtSpTime.Text);
        mcomplete.Timedown = EvreTix.Common.DataConverter.CDouble(this.txtTimedown.Text);
        mcomplete.Times = EvreTix.Common.DataConverter.CLng(this.txtAmaNum.Text);
        mcomplete.TimeTop = EvreTix.Common.DataConverter.CFloat(this.txtTimeTop.Text);
        mcomplete.AddMTimesCount = EvreTix.Common.DataConverter.CLng(this.TextBox13.Text);
        // rbstate is preset only in edit mode. In copy and add mode, ComState is whatever the user
        // picked.
        mcomplete.ComState = EvreTix.Common.DataConverter.CLng(this.rbstate.SelectedValue);
        mcomplete.isStarSec = EvreTix.Common.DataConverter.CLng(this.rdo.SelectedValue);
        mcomplete.GuMaxPrice = EvreTix.Common.DataConverter.CDouble(this.txtgumaxprice.Text);
        // The chosen file name is stored on the record. EditCompeteXML and GetCompeteXml both read
        // it from there rather than from FileName.
        mcomplete.CompeteXmlName = FileName;
        mcomplete.UserType = this.usertype.SelectedValue;
        mcomplete.Pruse = EvreTix.Common.DataConverter.CDouble(this.txtPru.Text);
        mcomplete.GuessXML = this.RadioButtonList1.SelectedValue;
        // For states 1 and 3, a stub file with an empty M_CompeteXml root is created before the
        // database write if none exists yet. An existing file is left untouched here. SaveXml
        // later overwrites the stub with the full record.
        if ((((mcomplete.ComState == 1) 
                    || (mcomplete.ComState == 3)) 
                    && (EvreTix.Common.FileSystemObject.IsExist(this.Server.MapPath(FileName), EvreTix.Common.FsoMethod.File) == false))) {
            System.IO.FileStream fs = new System.IO.FileStream(this.Server.MapPath(FileName), System.IO.FileMode.Create);
            // The stub's root element matches the DataSet name that SaveXml writes, so the file
            // keeps the same root either way.
            byte[] data = new System.Text.UTF8Encoding().GetBytes("<?xml version=\'1.0\' ?><M_CompeteXml></M_CompeteXml>");
            fs.Write(data, 0, data.Length);
            fs.Flush();
            fs.Close();
        }
        // A record with ID above 0 came from the database, so this branch is copy or edit mode.
        if ((mcomplete.ID > 0)) {
            // Copy mode: the loaded values, overlaid with the form, are inserted as a new row.
            // ModeID, NodeID, InitPrice and ShopId come from the form. LastUserID is reset to 0 so
            // the copy starts with no last bidder.
            if ((EvreTix.Common.DataConverter.CLng(this.hfType.Value) == 1)) {
                mcomplete.ModeID = EvreTix.Common.DataConverter.CLng(this.ModeID.Value);
                mcomplete.NodeID = EvreTix.Common.DataConverter.CLng(this.NodeID.Value);
                mcomplete.InitPrice = EvreTix.Common.DataConverter.CDouble(this.TextBox11.Text);
                mcomplete.ShopId = EvreTix.Common.DataConverter.CLng(this.productid.SelectedValue);
                mcomplete.LastUserID = 0;
                int iresult = this.bcompete.GetInsert(mcomplete);
                // A GetInsert result above 0 is treated as success and used as the new record's
                // ID.
                if ((iresult > 0)) {
                    if ((mcomplete.ComState == 1) 
                                || (mcomplete.ComState == 3)) {
                        // ID switches to the new row before EditCompeteXML, so the index row is
                        // keyed on the new auction, not the source.
                        mcomplete.ID = iresult;
                        mcomplete.LastUserID = 0;
                        EvreTix.Model.M_Product minfo = this.pll.GetproductByid(mcomplete.ShopId);
                        // The product's Isbest, Sales and FirstNodeID feed the index row. The
                        // index is updated first, then the per-auction file is rewritten from the
                        // stored record.
                        this.EditCompeteXML(mcomplete, minfo.Isbest.ToString(), minfo.Sales.ToString(), minfo.FirstNodeID.ToString(), FileName);
                        this.GetCompeteXml(iresult, minfo.FirstNodeID);
                        // The registered script shows an alert and then navigates to
                        // BidComplete_Manage.aspx.
                        this.ClientScript.RegisterClientScriptBlock(this.GetType(), "script", "<script>alert(\'添加成功!\');location.href=\'BidComplete_Manage.aspx\';</script>");
                    }
                    else {
                        // Other states skip both XML refreshes. The alert and redirect script is
                        // written straight into the response.
                        this.Response.Write("<script>alert(\'添加成功!\');location.href=\'BidComplete_Manage.aspx\';</script>");
                    }
                }
                else {
                    // On failure the form stays on the page with the user's values, so they can
                    // correct them and submit again.
                    this.ClientScript.RegisterClientScriptBlock(this.GetType(), "script", "<script>alert(\'添加失败,请重新修改\');</script>");
                }
            }
            else {
                // Edit mode: ModeID, NodeID, InitPrice and ShopId are not taken from the form, so
                // the stored values stay, which matches the disabled starting-price box.
                bool isFlag = this.bcompete.GetUpdate(mcomplete);
                if (isFlag) {
                    if ((mcomplete.ComState == 1) 
                                || (mcomplete.ComState == 3)) {
                        // ID is set from cid so the index row and the file refresh are keyed on
                        // the edited auction.
                        mcomplete.ID = cid;
                        EvreTix.Model.M_Product minfo = this.pll.GetproductByid(mcomplete.ShopId);
                        this.EditCompeteXML(mcomplete, minfo.Isbest.ToString(), minfo.Sales.ToString(), minfo.FirstNodeID.ToString(), FileName);
                        // GetCompeteXml reloads the record from the database, so the file reflects
                        // what was stored, not the raw form.
                        this.GetCompeteXml(cid, minfo.FirstNodeID);
                        this.ClientScript.RegisterClientScriptBlock(this.GetType(), "script", "<script>alert(\'修改成功!\');location.href=\'BidComplete_Manage.aspx\';</script>");
                    }
                    else {
                        this.Response.Write("<script>alert(\'修改成功!\');location.href=\'BidComplete_Manage.aspx\';</script>");
                    }
                }
                else {
                    this.ClientScript.RegisterClientScriptBlock(this.GetType(), "script", "<script>alert(\'修改失败,请重新修改\');</script>");
                }
            }
        }
        else {
            // Add mode follows the same steps as the copy branch, taking product, node, model and
            // starting price from the form.
            mcomplete.LastUserID = 0;
            mcomplete.ModeID = EvreTix.Common.DataConverter.CLng(this.ModeID.Value);
            mcomplete.NodeID = EvreTix.Common.DataConverter.CLng(this.NodeID.Value);
            mcomplete.InitPrice = EvreTix.Common.DataConverter.CDouble(this.TextBox11.Text);
            mcomplete.ShopId = EvreTix.Common.DataConverter.CLng(this.productid.SelectedValue);
            int iresult = this.bcompete.GetInsert(mcomplete);
            if ((iresult > 0)) {
                if ((mcomplete.ComState == 1) 
                            || (mcomplete.ComState == 3)) {
                    mcomplete.ID = iresult;
                    mcomplete.LastUserID = 0;
                    // The product is looked up by the ShopId just chosen in the dropdown, for the
                    // index flags and FirstNodeID.
                    EvreTix.Model.M_Product minfo = this.pll.GetproductByid(mcomplete.ShopId);
                    this.EditCompeteXML(mcomplete, minfo.Isbest.ToString(), minfo.Sales.ToString(), minfo.FirstNodeID.ToString(), FileName);
                    this.GetCompeteXml(iresult, minfo.FirstNodeID);
                    this.ClientScript.RegisterClientScriptBlock(this.GetType(), "script", "<script>alert(\'添加成功!\');location.href=\'BidComplete_Manage.aspx\';</script>");
                }
                else {
                    this.Response.Write("<script>alert(\'添加成功!\');location.href=\'BidComplete_Manage.aspx\';</script>");
                }
            }
            else {
                this.ClientScript.RegisterClientScriptBlock(this.GetType(), "script", "<script>alert(\'添加失败,请重新修改\');</script>");
            }
        }
        // This runs after every branch, whatever the save result. In state 2 the per-auction file
        // is deleted if present. The Directory.config index is not changed here.
        if (((mcomplete.ComState == 2) 
                    && EvreTix.Common.FileSystemObject.IsExist(this.Server.MapPath(FileName), EvreTix.Common.FsoMethod.File))) {
            EvreTix.Common.FileSystemObject.Delete(this.Server.MapPath(FileName), EvreTix.Common.FsoMethod.File);
        }
    }
    /// <summary>
    /// Resolves virtualPath and the /Action/ActionXml/ folder to full physical paths, and returns
    /// true only when the first lies inside the second. GetFullPath collapses segments such as
    /// "..", so /Action/ActionXml/../x.xml resolves outside the folder and gets false. Any
    /// exception from MapPath or GetFullPath also returns false, and the caller then builds a new
    /// file name.
    /// </summary>
    private bool IsInActionXmlFolder(string virtualPath) {
        try {
            // The trailing separator stops a sibling folder that shares the prefix from matching.
            // For example, ...\ActionXml2\a.xml does not start with ...\ActionXml\.
            string baseDir = System.IO.Path.GetFullPath(this.Server.MapPath("/Action/ActionXml/")).TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
            string fullPath = System.IO.Path.GetFullPath(this.Server.MapPath(virtualPath));
            // The comparison ignores case, so a stored name differing only in letter case still
            // counts as inside the folder.
            return fullPath.StartsWith(baseDir, System.StringComparison.OrdinalIgnoreCase);
        }
        catch (System.Exception) {
            return false;
        }
    }
    private void AddCompeteXML(EvreTix.Model.M_Compete mcomplete, string isbest, string sales, string FirstNodeID, string fileName) {
        mcomplete = this.bcompete.GetSelect(mcomplete.ID);
        string xmldir = (EvreTix.Components.SiteConfig.SiteMapath()
                    + "Action/ActionXml/Directory.config");
        System.Data.DataSet ds = EvreTix.Common.FileSystemObject.ReadXML(xmldir, "ActionXml");
        if (((EvreTix.Common.FileSystemObject.IsExist(xmldir, EvreTix.Common.FsoMethod.File) == false) 
                    || (ds.Tables.Count == 0))) {
            System.Data.DataSet newdstn = new System.Data.DataSet("ActionXml");
            System.Data.DataTable dtTableName = new System.Data.DataTable("AcitionList");
            dtTableName.Columns.Add("isStarSec", typeof(string));
            dtTableName.Columns.Add("NodeID", typeof(string));
            dtTableName.Columns.Add("FirstNodeID", typeof(string));
            dtTableName.Columns.Add("isbest", typeof(string));
            dtTableName.Columns.Add("sales", typeof(string));
            dtTableName.Columns.Add("ID", typeof(int));
            dtTableName.Columns.Add("AcitionFileName", typeof(string));
            dtTableName.Columns.Add("ComState", typeof(string));
            dtTableName.Columns.Add("AutoAction", typeof(string));
            dtTableName.Columns.Add("BegionTime", typeof(string));
            dtTableName.Columns.Add("EndTime", typeof(string));
            System.Data.DataRow newRow = dtTableName.NewRow();
            newRow["isStarSec"] = mcomplete.isStarSec.ToString();
            newRow["NodeID"] = mcomplete.NodeID.ToString();
            newRow["FirstNodeID"] = FirstNodeID;
            newRow["isbest"] = isbest;
            newRow["sales"] = sales;
            newRow["ID"] = mcomplete.ID.ToString();
            newRow["AcitionFileName"] = fileName;
            newRow["ComState"] = mcomplete.ComState.ToString();
            newRow["AutoAction"] = mcomplete.AutoAction.ToString();
            newRow["BegionTime"] = mcomplete.BegionTime.ToString();
            newRow["EndTime"] = mcomplete.EndTime.ToString();
            dtTableName.Rows.Add(newRow);
            newdstn.Tables.Add(dtTableName);
            newdstn.WriteXml(xmldir);
        }
        else {
            System.Data.DataSet dstn = EvreTix.Common.FileSystemObject.ReadXML(xmldir, "ActionXml");
            System.Data.DataTable dt = dstn.Tables[0];
            System.Data.DataRow newRow = dt.NewRow();
            newRow["isStarSec"] = mcomplete.isStarSec.ToString();
            newRow["NodeID"] = mcomplete.NodeID.ToString();
            newRow["FirstNodeID"] = FirstNodeID;
            newRow["isbest"] = isbest;
            newRow["sales"] = sales;
            newRow["ID"] = mcomplete.ID.ToString();
            newRow["AcitionFileName"] = fileName;
            newRow["ComState"] = mcomplete.ComState.ToString();
            newRow["AutoAction"] = mcomplete.AutoAction.ToString();
            newRow["BegionTime"] = mcomplete.BegionTime.ToString();
            newRow["EndTime"] = mcomplete.EndTime.ToString();
            dt.Rows.Add(newRow);
            dstn.WriteXml(xmldir);
        }
    }
    /// <summary>
    /// Rewrites Directory.config, the index of auction files, so it carries current values for this
    /// record's ID. Nothing happens when the file is absent. Existing rows are copied into a new
    /// table, rows whose ID matches are replaced, and a row is appended when none matched. The file
    /// is then overwritten. Example: with index IDs 5 and 7, saving 7 gives 5 unchanged then 7
    /// updated; saving 9 gives 5, 7, 9.
    /// </summary>
    private void EditCompeteXML(EvreTix.Model.M_Compete mcomplete, string isbest, string sales, string FirstNodeID, string fileName) {
        string xmldir = (EvreTix.Components.SiteConfig.SiteMapath()
                    + "Action/ActionXml/Directory.config");
        if (EvreTix.Common.FileSystemObject.IsExist(xmldir, EvreTix.Common.FsoMethod.File)) {
            // When written, the DataSet name becomes the XML root element and the table name
            // becomes each row element.
            System.Data.DataSet newdstn = new System.Data.DataSet("AcitionList");
            System.Data.DataTable dtTableName = new System.Data.DataTable("AcitionList");
            dtTableName.Columns.Add("ID", typeof(int));
            dtTableName.Columns.Add("AcitionFileName", typeof(string));
            dtTableName.Columns.Add("ComState", typeof(string));
            dtTableName.Columns.Add("AutoAction", typeof(string));
            dtTableName.Columns.Add("BegionTime", typeof(string));
            dtTableName.Columns.Add("EndTime", typeof(string));
            dtTableName.Columns.Add("isStarSec", typeof(string));
            dtTableName.Columns.Add("NodeID", typeof(string));
            dtTableName.Columns.Add("FirstNodeID", typeof(string));
            dtTableName.Columns.Add("isbest", typeof(string));
            dtTableName.Columns.Add("sales", typeof(string));
            // The index is read under the AcitionList name, the same one written below.
            System.Data.DataSet dstn = EvreTix.Common.FileSystemObject.ReadXML(xmldir, "AcitionList");
            bool isExist = false;
            // If the read yields no table, a new one-row index is written instead (the else
            // branch).
            if ((dstn.Tables.Count > 0)) {
                System.Data.DataTable dt = dstn.Tables[0];
                for (int i = 0; (i < dt.Rows.Count); i = (i + 1)) {
                    // IDs are compared as strings. Every row with a matching ID is replaced with
                    // the current values, and its AcitionFileName comes from
                    // mcomplete.CompeteXmlName.
                    if ((dt.Rows[i]["ID"].ToString() == mcomplete.ID.ToString())) {
                        System.Data.DataRow newRow = dtTableName.NewRow();
                        newRow["ID"] = mcomplete.ID.ToString();
                        newRow["AcitionFileName"] = mcomplete.CompeteXmlName;
                        newRow["ComState"] = mcomplete.ComState.ToString();
                        newRow["AutoAction"] = mcomplete.AutoAction.ToString();
                        newRow["BegionTime"] = mcomplete.BegionTime.ToString();
                        newRow["EndTime"] = mcomplete.EndTime.ToString();
                        newRow["isStarSec"] = mcomplete.isStarSec.ToString();
                        newRow["NodeID"] = mcomplete.NodeID.ToString();
                        newRow["FirstNodeID"] = FirstNodeID;
                        newRow["isbest"] = isbest;
                        newRow["sales"] = sales;
                        dtTableName.Rows.Add(newRow);
                        isExist = true;
                    }
                    else {
                        // Rows for other auctions are copied field by field unchanged, keeping
                        // their original order.
                        System.Data.DataRow newRow = dtTableName.NewRow();
                        newRow["ID"] = dt.Rows[i]["ID"];
                        newRow["AcitionFileName"] = dt.Rows[i]["AcitionFileName"];
                        newRow["ComState"] = dt.Rows[i]["ComState"];
                        newRow["AutoAction"] = dt.Rows[i]["AutoAction"];
                        newRow["BegionTime"] = dt.Rows[i]["BegionTime"];
                        newRow["EndTime"] = dt.Rows[i]["EndTime"];
                        newRow["isStarSec"] = dt.Rows[i]["isStarSec"];
                        newRow["NodeID"] = dt.Rows[i]["NodeID"];
                        newRow["FirstNodeID"] = dt.Rows[i]["FirstNodeID"];
                        newRow["isbest"] = dt.Rows[i]["isbest"];
                        newRow["sales"] = dt.Rows[i]["sales"];
                        dtTableName.Rows.Add(newRow);
                    }
                }
                // No row matched, so this auction is new to the index and is added at the end.
                if ((isExist == false)) {
                    System.Data.DataRow newRow = dtTableName.NewRow();
                    newRow["ID"] = mcomplete.ID.ToString();
                    newRow["AcitionFileName"] = mcomplete.CompeteXmlName;
                    newRow["ComState"] = mcomplete.ComState.ToString();
                    newRow["AutoAction"] = mcomplete.AutoAction.ToString();
                    newRow["BegionTime"] = mcomplete.BegionTime.ToString();
                    newRow["EndTime"] = mcomplete.EndTime.ToString();
                    newRow["isStarSec"] = mcomplete.isStarSec.ToString();
                    newRow["NodeID"] = mcomplete.NodeID.ToString();
                    newRow["FirstNodeID"] = FirstNodeID;
                    newRow["isbest"] = isbest;
                    newRow["sales"] = sales;
                    dtTableName.Rows.Add(newRow);
                }
                newdstn.Tables.Add(dtTableName);
                // WriteXml replaces the whole file with the rebuilt table.
                newdstn.WriteXml(xmldir);
                newdstn.Dispose();
            }
            else {
                // Starts a fresh index holding only this auction, with the same columns and root
                // as the branch above.
                System.Data.DataSet newdstn1 = new System.Data.DataSet("AcitionList");
                System.Data.DataTable dtTableName1 = new System.Data.DataTable("AcitionList");
                dtTableName1.Columns.Add("ID", typeof(int));
                dtTableName1.Columns.Add("AcitionFileName", typeof(string));
                dtTableName1.Columns.Add("ComState", typeof(string));
                dtTableName1.Columns.Add("AutoAction", typeof(string));
                dtTableName1.Columns.Add("BegionTime", typeof(string));
                dtTableName1.Columns.Add("EndTime", typeof(string));
                dtTableName1.Columns.Add("isStarSec", typeof(string));
                dtTableName1.Columns.Add("NodeID", typeof(string));
                dtTableName1.Columns.Add("FirstNodeID", typeof(string));
                dtTableName1.Columns.Add("isbest", typeof(string));
                dtTableName1.Columns.Add("sales", typeof(string));
                System.Data.DataRow newRow1 = dtTableName1.NewRow();
                newRow1["ID"] = mcomplete.ID.ToString();
                newRow1["AcitionFileName"] = mcomplete.CompeteXmlName;
                newRow1["ComState"] = mcomplete.ComState.ToString();
                newRow1["AutoAction"] = mcomplete.AutoAction.ToString();
                newRow1["BegionTime"] = mcomplete.BegionTime.ToString();
                newRow1["EndTime"] = mcomplete.EndTime.ToString();
                newRow1["isStarSec"] = mcomplete.isStarSec.ToString();
                newRow1["NodeID"] = mcomplete.NodeID.ToString();
                newRow1["FirstNodeID"] = FirstNodeID;
                newRow1["isbest"] = isbest;
                newRow1["sales"] = sales;
                dtTableName1.Rows.Add(newRow1);
                newdstn1.Tables.Add(dtTableName1);
                newdstn1.WriteXml(xmldir);
                newdstn1.Dispose();
            }
        }
    }
    /// <summary>
    /// Returns the display name for the auction's last bidder. It prefers the nickname (HoneyName)
    /// from the base profile when that is set. Otherwise it uses the account UserName when the user
    /// record has UserID above 0. If neither yields a name, it returns "-". Both lookups run on
    /// every call.
    /// </summary>
    private string GetUsername(int userid) {
        EvreTix.Model.M_UserInfo muinfo = bu.GetUserByUserID(userid);
        EvreTix.Model.M_Uinfo minfo = bu.GetUserBaseByuserid(userid);
        if (((minfo != null) 
                    && (string.IsNullOrEmpty(minfo.HoneyName) == false))) {
            return minfo.HoneyName;
        }
        else {
            if (((minfo == null) 
                        || (string.IsNullOrEmpty(minfo.HoneyName) == true))) {
                if (((muinfo != null) 
                            && (muinfo.UserID > 0))) {
                    return muinfo.UserName;
                }
                else {
                    return "-";
                }
            }
            else {
                return "-";
            }
        }
    }
    /// <summary>
    /// When a product is picked in add mode, stores its stock in the hidden field and fills the
    /// max-price box with the product's ShiPrice as a default. Nothing changes when the lookup
    /// finds no product.
    /// </summary>
    protected void productid_SelectedIndexChanged(object sender, System.EventArgs e) {
        EvreTix.Model.M_Product ModelP = this.pll.GetproductByid(EvreTix.Common.DataConverter.CLng(this.productid.SelectedValue));
        if (((ModelP != null) 
                    && (ModelP.ID > 0))) {
            this.stock.Value = ModelP.Stock.ToString();
            this.txtgumaxprice.Text = ModelP.ShiPrice.ToString();
        }
    }
    /// <summary>
    /// Builds usertype with "0" (all member groups) first, one item per group (groupid as value) in
    /// between, and "-1" (newcomers) last. The two fixed items are added even when the group table
    /// is null or empty, so Page_Load can always select 0 or -1.
    /// </summary>
    private void BindUserGroup() {
        System.Data.DataTable dt = this.bgroup.GetGroupList();
        this.usertype.Items.Add(new System.Web.UI.WebControls.ListItem("所有会员组", "0"));
        if (((dt != null) 
                    && (dt.Rows.Count > 0))) {
            foreach (System.Data.DataRow dr in dt.Rows) {
                System.Web.UI.WebControls.ListItem list = new System.Web.UI.WebControls.ListItem();
                list.Text = dr["groupname"].ToString();
                list.Value = dr["groupid"].ToString();
                this.usertype.Items.Add(list);
            }
        }
        this.usertype.Items.Add(new System.Web.UI.WebControls.ListItem("新人", "-1"));
        // The table is disposed once its rows have been copied into list items.
        if ((dt != null)) {
            dt.Dispose();
        }
    }
    /// <summary>
    /// Writes the per-auction XML file for auction cid. It reads the record back from the database,
    /// merges in product fields, and passes the result to SaveXml at the mapped CompeteXmlName
    /// path. Nothing is written when the record is missing. The product fields keep the
    /// M_CompeteXml defaults when the product is not found.
    /// </summary>
    private void GetCompeteXml(int cid, int FirstNodeID) {
        EvreTix.Model.M_Compete minfo = this.bcompete.GetSelect(cid);
        if (((minfo != null) 
                    && (minfo.ID > 0))) {
            EvreTix.Components.M_CompeteXml mcompetexml = new EvreTix.Components.M_CompeteXml();
            EvreTix.Model.M_Product mproinfo = this.pll.GetproductByid(minfo.ShopId);
            if (((mproinfo != null) 
                        && (mproinfo.ID > 0))) {
                mcompetexml.ShopId = mproinfo.ID;
                mcompetexml.ShopName = mproinfo.Proname;
                // PaulPrice is filled from LinPrice, so it carries the same value as the LinPrice
                // field below.
                mcompetexml.PaulPrice = mproinfo.LinPrice;
                mcompetexml.ShiPrice = mproinfo.ShiPrice;
                mcompetexml.Isbest = mproinfo.Isbest;
                mcompetexml.Sales = mproinfo.Sales;
                mcompetexml.LinPrice = mproinfo.LinPrice;
                mcompetexml.Thumbnails = mproinfo.Thumbnails;
                // The product's guess data is copied only when the auction opted in (GuessXML "1")
                // and the product's GuessType is 3.
                if ((minfo.GuessXML == "1") 
                            && (mproinfo.GuessType == 3)) {
                    mcompetexml.GuessXML = mproinfo.GuessXML;
                }
            }
            mcompetexml.InitPrice = minfo.InitPrice;
            mcompetexml.ID = minfo.ID;
            // LastUserID comes from the stored record. After an insert it is the 0 set by the
            // submit handler.
            mcompetexml.LastUserID = minfo.LastUserID;
            mcompetexml.OrderID = minfo.OrderID;
            mcompetexml.AddMPointVal = minfo.AddMPointVal;
            mcompetexml.AddMShPrice = minfo.AddMShPrice;
            mcompetexml.AddPrice = minfo.AddPrice;
            mcompetexml.AddTime = minfo.AddTime.ToString();
            mcompetexml.AucExecType = minfo.AucExecType;
            mcompetexml.AucType = minfo.AucType;
            mcompetexml.NodeID = minfo.NodeID;
            mcompetexml.ModeID = minfo.ModeID;
            mcompetexml.NoticeTime = minfo.NoticeTime;
            // FirstNodeID comes from the caller, taken from the product, not from the auction
            // record.
            mcompetexml.FirstNodeID = FirstNodeID;
            mcompetexml.AutoAction = minfo.AutoAction;
            mcompetexml.BegionTime = minfo.BegionTime.ToString();
            mcompetexml.DepVal = minfo.DepVal;
            mcompetexml.EndTime = minfo.EndTime.ToString();
            mcompetexml.PostPrice = minfo.PostPrice;
            mcompetexml.ShopNum = minfo.ShopNum;
            mcompetexml.SperTime = minfo.SperTime;
            mcompetexml.Timedown = minfo.Timedown;
            mcompetexml.Times = minfo.Times;
            mcompetexml.TimeTop = minfo.TimeTop;
            mcompetexml.AddMTimesCount = minfo.AddMTimesCount;
            mcompetexml.ComState = minfo.ComState;
            mcompetexml.isStarSec = minfo.isStarSec;
            mcompetexml.GuMaxPrice = minfo.GuMaxPrice;
            mcompetexml.CompeteXmlName = minfo.CompeteXmlName;
            mcompetexml.UserType = minfo.UserType;
            mcompetexml.OrderBy = minfo.OrderBy;
            mcompetexml.ComPeteCount = minfo.ComPeteCount;
            mcompetexml.Pruse = minfo.Pruse;
            // The last bidder's name is resolved now and stored as text in the file.
            mcompetexml.UserName = this.GetUsername(minfo.LastUserID);
            // ShopGuess holds the auction's GuessXML flag as a number; for example, "1" becomes 1.
            mcompetexml.ShopGuess = EvreTix.Common.DataConverter.CLng(minfo.GuessXML);
            // The path is taken from the stored record, which holds the FileName chosen by the
            // submit handler.
            this.SaveXml(mcompetexml, this.Server.MapPath(minfo.CompeteXmlName));
        }
    }
    /// <summary>
    /// Turns one M_CompeteXml into a single-row table and overwrites filePath with it, replacing
    /// the stub created in EBtnSubmit_Click. The DataSet name M_CompeteXml becomes the root
    /// element, matching the stub's root. Every column is typed string. Values that are not strings
    /// are converted to string as they are assigned to the row.
    /// </summary>
    private void SaveXml(EvreTix.Components.M_CompeteXml comptexmlinfo, string filePath) {
        System.Data.DataSet dstn = new System.Data.DataSet("M_CompeteXml");
        System.Data.DataTable dt = new System.Data.DataTable();
        dt.Columns.Add("ID", typeof(string));
        dt.Columns.Add("ShopName", typeof(string));
        dt.Columns.Add("AucType", typeof(string));
        dt.Columns.Add("PaulPrice", typeof(string));
        dt.Columns.Add("AucExecType", typeof(string));
        dt.Columns.Add("DepVal", typeof(string));
        dt.Columns.Add("AddPrice", typeof(string));
        dt.Columns.Add("ShopId", typeof(string));
        dt.Columns.Add("ShopNum", typeof(string));
        dt.Columns.Add("Timedown", typeof(string));
        dt.Columns.Add("AutoAction", typeof(string));
        dt.Columns.Add("SperTime", typeof(string));
        dt.Columns.Add("Times", typeof(string));
        dt.Columns.Add("AddMShPrice", typeof(string));
        dt.Columns.Add("AddMPointVal", typeof(string));
        dt.Columns.Add("PostPrice", typeof(string));
        dt.Columns.Add("UserType", typeof(string));
        dt.Columns.Add("AddTime", typeof(string));
        dt.Columns.Add("BegionTime", typeof(string));
        dt.Columns.Add("EndTime", typeof(string));
        dt.Columns.Add("ComState", typeof(string));
        dt.Columns.Add("LastUserID", typeof(string));
        dt.Columns.Add("InitPrice", typeof(string));
        dt.Columns.Add("AddMTimesCount", typeof(string));
        dt.Columns.Add("ComPeteCount", typeof(string));
        dt.Columns.Add("OrderBy", typeof(string));
        dt.Columns.Add("TimeTop", typeof(string));
        dt.Columns.Add("isStarSec", typeof(string));
        dt.Columns.Add("GuMaxPrice", typeof(string));
        dt.Columns.Add("OrderID", typeof(string));
        dt.Columns.Add("Pruse", typeof(string));
        dt.Columns.Add("CompeteXmlName", typeof(string));
        dt.Columns.Add("GuessXML", typeof(string));
        dt.Columns.Add("ShopGuess", typeof(string));
        dt.Columns.Add("UserName", typeof(string));
        dt.Columns.Add("ModeID", typeof(string));
        dt.Columns.Add("NodeID", typeof(string));
        dt.Columns.Add("NoticeTime", typeof(string));
        dt.Columns.Add("FirstNodeID", typeof(string));
        dt.Columns.Add("Sales", typeof(string));
        dt.Columns.Add("Isbest", typeof(string));
        dt.Columns.Add("ShiPrice", typeof(string));
        dt.Columns.Add("LinPrice", typeof(string));
        dt.Columns.Add("Thumbnails", typeof(string));
        // The column set above fixes which fields reach the file. A field assigned below without a
        // matching column would throw.
        System.Data.DataRow newRow = dt.NewRow();
        newRow["ID"] = comptexmlinfo.ID.ToString();
        newRow["ShopName"] = comptexmlinfo.ShopName;
        newRow["AucType"] = comptexmlinfo.AucType.ToString();
        newRow["PaulPrice"] = comptexmlinfo.PaulPrice.ToString();
        newRow["AucExecType"] = comptexmlinfo.AucExecType.ToString();
        newRow["DepVal"] = comptexmlinfo.DepVal.ToString();
        newRow["AddPrice"] = comptexmlinfo.AddPrice.ToString();
        newRow["ShopId"] = comptexmlinfo.ShopId.ToString();
        newRow["ShopNum"] = comptexmlinfo.ShopNum.ToString();
        newRow["Timedown"] = comptexmlinfo.Timedown.ToString();
        newRow["AutoAction"] = comptexmlinfo.AutoAction.ToString();
        newRow["SperTime"] = comptexmlinfo.SperTime.ToString();
        newRow["Times"] = comptexmlinfo.Times;
        newRow["AddMShPrice"] = comptexmlinfo.AddMShPrice;
        newRow["AddMPointVal"] = comptexmlinfo.AddMPointVal;
        newRow["PostPrice"] = comptexmlinfo.PostPrice;
        newRow["UserType"] = comptexmlinfo.UserType;
        newRow["AddTime"] = comptexmlinfo.AddTime;
        newRow["BegionTime"] = comptexmlinfo.BegionTime;
        newRow["EndTime"] = comptexmlinfo.EndTime;
        newRow["ComState"] = comptexmlinfo.ComState;
        newRow["LastUserID"] = comptexmlinfo.LastUserID;
        newRow["InitPrice"] = comptexmlinfo.InitPrice;
        newRow["AddMTimesCount"] = comptexmlinfo.AddMTimesCount;
        newRow["ComPeteCount"] = comptexmlinfo.ComPeteCount;
        newRow["OrderBy"] = comptexmlinfo.OrderBy;
        newRow["TimeTop"] = comptexmlinfo.TimeTop;
        newRow["isStarSec"] = comptexmlinfo.isStarSec;
        newRow["GuMaxPrice"] = comptexmlinfo.GuMaxPrice;
        newRow["OrderID"] = comptexmlinfo.OrderID;
        newRow["Pruse"] = comptexmlinfo.Pruse;
        newRow["CompeteXmlName"] = comptexmlinfo.CompeteXmlName;
        newRow["GuessXML"] = comptexmlinfo.GuessXML;
        newRow["ShopGuess"] = comptexmlinfo.ShopGuess;
        newRow["UserName"] = comptexmlinfo.UserName;
        newRow["ModeID"] = comptexmlinfo.ModeID;
        newRow["NodeID"] = comptexmlinfo.NodeID;
        newRow["NoticeTime"] = comptexmlinfo.NoticeTime;
        newRow["FirstNodeID"] = comptexmlinfo.FirstNodeID;
        newRow["Sales"] = comptexmlinfo.Sales;
        newRow["Isbest"] = comptexmlinfo.Isbest;
        newRow["ShiPrice"] = comptexmlinfo.ShiPrice;
        newRow["LinPrice"] = comptexmlinfo.LinPrice;
        newRow["Thumbnails"] = comptexmlinfo.Thumbnails;
        dt.Rows.Add(newRow);
        dstn.Tables.Add(dt);
        // WriteXml with a path creates the file or overwrites it whole.
        dstn.WriteXml(filePath);
    }
}
