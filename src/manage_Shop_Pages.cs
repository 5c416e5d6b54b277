/*
 * Serves five admin web forms for a shop's bidding area. The first builds a node navigation tree
 * whose links open a bid-completion page. The second adds or edits package records, and the third
 * loads and saves a shop configuration while showing or hiding table rows by mode. The fourth only
 * checks the login, and the last lists auction records page by page with single and bulk delete,
 * each delete also removing an XML file and its entry in Directory.config. Each class checks the
 * admin login in Page_Load, creates its own business-layer objects per page instance and shares no
 * state with the others.
 */
using System.Runtime.CompilerServices;
using System.CodeDom.Compiler;
using System.IO;
using System.Security.Permissions;
using System;
using System.Web;

using System.Linq;
using System.Web.Configuration;
using System.Web.Profile;
using System.Web.Compilation;
using System.Web.Hosting;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using System.Web.Caching;
using System.Web.DynamicData;
using System.Web.Routing;
using System.Web.Security;
using System.Web.UI.WebControls.Expressions;

/// <summary>
/// Builds the tree once, on the first request: nested content nodes from the database first, then
/// shop nodes attached flat under the root.
/// </summary>
public class manage_Shop_CompleteGuid : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    protected System.Web.UI.WebControls.TreeView tvNav;

    protected System.Web.UI.HtmlControls.HtmlForm formGuide;

    protected void Page_Load(object sender, System.EventArgs e)
    {
        // Both checks run on every request, postbacks included, before any tree work.
        EvreTix.Common.function.AccessRule();
        badmin.CheckIsLogin();

        int t;
        // On postback the TreeView restores its nodes from view state, so building again here
        // would add every node a second time.
        if (!this.Page.IsPostBack)
        {
            // An absent or empty t query value leaves t at 0.
            if (!(string.IsNullOrEmpty(Request.QueryString["t"])))
            {
                t = EvreTix.Common.DataConverter.CLng(Request.QueryString["t"]);
            }
            else
            {
                t = 0;
            }

            // The root carries value "0" and links with NodeID=0, so the manage page is opened for
            // the top level.
            System.Web.UI.WebControls.TreeNode ndRoot = new System.Web.UI.WebControls.TreeNode();
            ndRoot.Value = "0";

            ndRoot.Text = EvreTix.Components.SiteConfig.SiteInfo.SiteName;
            ndRoot.NavigateUrl = "javascript:gotourl('BidManage/BidComplete_Manage.aspx?NodeID=0');";
            ndRoot.ToolTip = "根节点";

            this.tvNav.Nodes.Add(ndRoot);

            // The order matters: the first overload fills the nodelist field with every node ID it
            // visits, and the second overload needs that list to fetch the shop nodes.
            string nodelist = this.InitTreeNodeShop(ndRoot.ChildNodes, 0, t);
            this.InitTreeNodeShop(ndRoot.ChildNodes, 0, t, 0, nodelist);

            // With depth 1, only the root's direct children show when the page opens; deeper
            // levels stay collapsed until clicked.
            this.tvNav.ExpandDepth = 1;
            ndRoot.SelectAction = System.Web.UI.WebControls.TreeNodeSelectAction.Expand;
        }
    }

    private string GetManagePath()
    {
        return EvreTix.Components.SiteConfig.SiteOption.ManageDir.ToLower(System.Globalization.CultureInfo.CurrentCulture);
    }
    /// <summary>
    /// Walks the node hierarchy depth first from ParentID, adding one TreeNode per row and
    /// recursing into rows whose Child count is positive. The IDs accumulate in the nodelist field,
    /// not in a local, so nested calls append to the same string and the outer call returns the
    /// whole list.
    /// </summary>
    public string InitTreeNodeShop(System.Web.UI.WebControls.TreeNodeCollection Nds, int ParentID, int t)
    {
        string url = "javascript:gotourl('BidManage/BidComplete_Manage.aspx?NodeID=";

        System.Web.UI.WebControls.TreeNode nd;
        // Only the first table of the returned DataSet is read; each row must carry NodeID,
        // NodeName, Tips and Child columns.
        System.Data.DataSet ds = this.bll.GetNodeListContainShop(ParentID);
        foreach (System.Data.DataRow dr in ds.Tables[0].Rows)
        {

            nd = new System.Web.UI.WebControls.TreeNode();
            nd.Value = dr["NodeID"].ToString();
            nd.Text = dr["NodeName"].ToString();
            nd.NavigateUrl = url + nd.Value + "');";
            nd.ToolTip = dr["Tips"].ToString();
            Nds.Add(nd);
            // Each ID gets a trailing comma. Nodes 5, 8 and 12 give "5,8,12,".
            nodelist = nodelist + dr["NodeID"].ToString() + ",";
            // The recursive result is dropped on purpose; the shared field already holds what the
            // nested call appended.
            if (EvreTix.Common.DataConverter.CLng(dr["Child"]) > 0)
            {
                this.InitTreeNodeShop(nd.ChildNodes, EvreTix.Common.DataConverter.CLng(nd.Value), t);
            }


        }
        return nodelist;

    }
    /// <summary>
    /// Adds the nodes returned by GetShopNode for the collected ID list as siblings in Nds. Only
    /// boo equal to 0 does anything; any other value adds nothing. ParentID and t are not read
    /// here.
    /// </summary>
    public void InitTreeNodeShop(System.Web.UI.WebControls.TreeNodeCollection Nds, int ParentID, int t, int boo, string nodelist)
    {
        if (boo == 0)
        {
            string url = "javascript:gotourl('BidManage/BidComplete_Manage.aspx?NodeID=";


            System.Web.UI.WebControls.TreeNode nd;
            // nodelist is the comma-separated string built by the first overload, trailing comma
            // included.
            System.Data.DataTable dt = this.bll.GetShopNode(nodelist);
            // A null or empty table adds no nodes and leaves the tree as the first pass built it.
            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (System.Data.DataRow dr in dt.Rows)
                {
                    nd = new System.Web.UI.WebControls.TreeNode();
                    nd.Value = dr["NodeID"].ToString();
                    nd.Text = dr["NodeName"].ToString();
                    nd.NavigateUrl = url + nd.Value + "');";
                    nd.ToolTip = dr["Tips"].ToString();
                    // Nodes are added flat to the given collection, with no nesting beneath them.
                    Nds.Add(nd);

                }
            }
        }

    }
    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }

    /// <summary>
    /// One node business object serves both InitTreeNodeShop overloads for the life of the page
    /// instance.
    /// </summary>
    protected EvreTix.BLL.B_Node bll = new EvreTix.BLL.B_Node();

    protected EvreTix.BLL.B_Admin badmin = new EvreTix.BLL.B_Admin();

    /// <summary>
    /// Accumulator for node IDs. A new page instance is created per request, so it starts empty
    /// each time the tree is built.
    /// </summary>
    public string nodelist = "";
}
/// <summary>
/// Add and edit form for package records; a query string of menu=edit with an id switches it into
/// edit mode.
/// </summary>
public class manage_Shop_BidManage_AddPaibao : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    protected System.Web.UI.HtmlControls.HtmlHead Head1;

    protected System.Web.UI.WebControls.Label Label1;

    protected System.Web.UI.WebControls.TextBox txt_Tname;

    protected System.Web.UI.WebControls.TextBox txtPoint;

    protected System.Web.UI.WebControls.TextBox txt_Timg;

    protected System.Web.UI.WebControls.TextBox txt_Tform;

    protected System.Web.UI.WebControls.TextBox txt_Ito;

    protected System.Web.UI.WebControls.TextBox txt_Tinfo;

    protected System.Web.UI.WebControls.Button Button1;

    protected System.Web.UI.WebControls.Button Button2;

    protected System.Web.UI.WebControls.HiddenField txt_Tnum;

    protected System.Web.UI.HtmlControls.HtmlForm form1;

    protected void Page_Load(object sender, System.EventArgs e)
    {
        badmin.CheckIsLogin();
        // Edit mode loads only on the first request; after a postback the text boxes keep what the
        // user typed.
        if ((!(this.IsPostBack)) && (Request.QueryString["menu"] == "edit"))
        {
            int id = EvreTix.Common.DataConverter.CLng(Request.QueryString["id"]);
            // The loaded record fills every field, and the button and heading text change to the
            // edit wording.
            EvreTix.Model.M_Package package = pll.GetSelect(id);
            this.txt_Ito.Text = package.Ito.ToString();
            this.txt_Tform.Text = package.Tform.ToString();
            this.txt_Timg.Text = package.Timg;
            this.txt_Tinfo.Text = package.Tinfo;
            this.txt_Tname.Text = package.Tname;
            this.txt_Tnum.Value = package.Tnum.ToString();
            this.txtPoint.Text = package.Point.ToString();
            this.Button1.Text = "修改套餐";
            // The hidden field is created only in edit mode and is not recreated on postback. Its
            // value still arrives in the raw form data under the key "hiden", which Button1_Click
            // tests to choose update over insert.
            System.Web.UI.WebControls.HiddenField hiden = new System.Web.UI.WebControls.HiddenField();
            hiden.ID = "hiden";
            hiden.Value = id.ToString();
            form1.Controls.Add(hiden);
            this.Label1.Text = "修改套餐";
        }
    }
    /// <summary>
    /// Saves the form. The image value is read from the raw posted key txt_Timg rather than from
    /// the text box, and the numeric fields go through CLng.
    /// </summary>
    protected void Button1_Click(object sender, System.EventArgs e)
    {
        EvreTix.Model.M_Package package = new EvreTix.Model.M_Package();
        // In edit mode the stored record is loaded first, so any of its properties not set from
        // the form keep their saved values.
        if (Request.Form["hiden"] != null)
        {
            int id = EvreTix.Common.DataConverter.CLng(Request.Form["hiden"]);
            package = pll.GetSelect(id);
        }
        package.Ito = EvreTix.Common.DataConverter.CLng(this.txt_Ito.Text);
        package.Tform = EvreTix.Common.DataConverter.CLng(this.txt_Tform.Text);
        package.Timg = Request.Form["txt_Timg"];
        package.Tinfo = this.txt_Tinfo.Text;
        package.Tname = this.txt_Tname.Text;
        package.Point = EvreTix.Common.DataConverter.CLng(this.txtPoint.Text);
        package.Tnum = EvreTix.Common.DataConverter.CLng(this.txt_Tnum.Value);
        // Same test as above: a posted "hiden" key means update, and no key means insert.
        if (Request.Form["hiden"] != null)
        {
            pll.GetUpdate(package);
            // The script runs in the browser: the alert shows first, then the browser goes to the
            // package list page.
            Response.Write("<script>alert('修改成功！');location.href='BuyPaiBao.aspx';</script>");
        }
        else
        {
            pll.GetInsert(package);
            Response.Write("<script>alert('添加成功！');location.href='BuyPaiBao.aspx';</script>");
        }
    }
    /// <summary>
    /// Leaves without saving and returns to the package list.
    /// </summary>
    protected void Button2_Click(object sender, System.EventArgs e)
    {
        Response.Redirect("BuyPaiBao.aspx");
    }
    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }

    private EvreTix.BLL.B_Admin badmin = new EvreTix.BLL.B_Admin();

    /// <summary>
    /// Package business object used to load, update and insert records.
    /// </summary>
    private EvreTix.BLL.B_Package pll = new EvreTix.BLL.B_Package();
}
/// <summary>
/// Edits one shop configuration. Start selects a mode from "1" to "4", each mode shows a different
/// subset of table rows and cells, and ListBox1 holds the selected users.
/// </summary>
public class manage_Shop_Interference : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    protected System.Web.UI.HtmlControls.HtmlHead Head1;

    protected System.Web.UI.WebControls.Label Label1;

    protected System.Web.UI.WebControls.RadioButtonList Start;

    protected System.Web.UI.WebControls.TextBox txt_Mnum;

    protected System.Web.UI.HtmlControls.HtmlTableCell mnum;

    protected System.Web.UI.WebControls.TextBox txt_Pnum;

    protected System.Web.UI.HtmlControls.HtmlTableCell pnum;

    protected System.Web.UI.WebControls.TextBox txt_Snum;

    protected System.Web.UI.HtmlControls.HtmlTableCell snum;

    protected System.Web.UI.WebControls.TextBox Times;

    protected System.Web.UI.WebControls.TextBox TextBox10;

    protected System.Web.UI.WebControls.DropDownList Interval;

    protected System.Web.UI.HtmlControls.HtmlTableRow t1;

    protected System.Web.UI.WebControls.RadioButtonList Price;

    protected System.Web.UI.HtmlControls.HtmlTableRow t2;

    protected System.Web.UI.WebControls.HiddenField hfNum;

    protected System.Web.UI.WebControls.ListBox ListBox1;

    protected System.Web.UI.HtmlControls.HtmlTableRow t3;

    protected System.Web.UI.WebControls.Button Button1;

    protected System.Web.UI.HtmlControls.HtmlForm form1;

    /// <summary>
    /// Typed access to the request's profile and application instance, by cast from the context.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }

    protected void Page_Load(object sender, System.EventArgs e)
    {
        badmin.CheckIsLogin();
        if (!this.IsPostBack)
        {
            // Every row starts hidden, so a Start value outside "1" to "4" leaves them all hidden.
            this.t1.Visible = false;
            this.t2.Visible = false;
            this.t3.Visible = false;
            EvreTix.Components.ShopOption so = new EvreTix.Components.ShopOption();
            EvreTix.Components.ShopConfigInfo config = so.ShopConfig();
            this.Start.SelectedValue = config.Start;
            // Mode 1 hides all three rows. Modes 2, 3 and 4 show them, plus only the pnum, mnum or
            // snum cell. The same mapping is repeated in RadioButtonList1_SelectedIndexChanged and
            // must be kept in step with it.
            switch (config.Start)
            {
                case "1":
                    {
                        this.t1.Visible = false;
                        this.t2.Visible = false;
                        this.t3.Visible = false;
                        break;
                    }
                case "2":
                    {
                        this.t1.Visible = true;
                        this.t2.Visible = true;
                        this.t3.Visible = true;
                        this.mnum.Visible = false;
                        this.pnum.Visible = true;
                        this.snum.Visible = false;
                        break;
                    }
                case "3":
                    {
                        this.t1.Visible = true;
                        this.t2.Visible = true;
                        this.t3.Visible = true;
                        this.mnum.Visible = true;
                        this.pnum.Visible = false;
                        this.snum.Visible = false;
                        break;
                    }
                case "4":
                    {
                        this.t1.Visible = true;
                        this.t2.Visible = true;
                        this.t3.Visible = true;
                        this.mnum.Visible = false;
                        this.pnum.Visible = false;
                        this.snum.Visible = true;
                        break;
                    }
            }
            // config.User stores user IDs as one comma-separated string. Null or empty leaves the
            // list box empty.
            string users = config.User;
            if (users != null && users != "")
            {
                // "3,7" splits into two IDs; each is looked up and added as a pre-selected item
                // showing the user's name and carrying the user's ID.
                if (users.IndexOf(',') > -1)
                {
                    string[] u = users.Split(new char[] { ',' });
                    for (int q = 0; q < u.Length; q++)
                    {
                        EvreTix.Model.M_UserInfo user = this.ull.GetUserByUserID(EvreTix.Common.DataConverter.CLng(u[q]));
                        System.Web.UI.WebControls.ListItem item = new System.Web.UI.WebControls.ListItem(user.UserName, user.UserID.ToString());
                        item.Selected = true;
                        this.ListBox1.Items.Add(item);
                    }
                }
                else
                {
                    // A single ID with no comma is looked up the same way, as one item.
                    EvreTix.Model.M_UserInfo user = this.ull.GetUserByUserID(EvreTix.Common.DataConverter.CLng(users));
                    System.Web.UI.WebControls.ListItem item = new System.Web.UI.WebControls.ListItem(user.UserName, user.UserID.ToString());
                    item.Selected = true;
                    this.ListBox1.Items.Add(item);
                }
            }
            // These settings are stored as strings and copied into the controls unchanged.
            this.Times.Text = config.Times;
            this.txt_Mnum.Text = config.Mnum;
            this.txt_Pnum.Text = config.Pnum;
            this.txt_Snum.Text = config.Snum;
            this.Price.SelectedValue = config.Price;
            this.Interval.SelectedValue = config.Interval;
        }
    }
    /// <summary>
    /// Reloads the stored configuration, then overwrites only the fields this form edits, so other
    /// properties of ShopConfigInfo keep their saved values.
    /// </summary>
    protected void Button1_Click(object sender, System.EventArgs e)
    {
        EvreTix.Components.ShopOption so = new EvreTix.Components.ShopOption();
        EvreTix.Components.ShopConfigInfo config = so.ShopConfig();
        config.Start = this.Start.SelectedValue;
        // The browser posts one value per selected list item, and the form collection joins them
        // with commas. Users 3 and 7 selected gives "3,7", the format Page_Load splits. With
        // nothing selected, the value is null.
        config.User = Request.Form["ListBox1"];
        config.Times = this.Times.Text;
        config.Mnum = this.txt_Mnum.Text;
        config.Pnum = this.txt_Pnum.Text;
        config.Snum = this.txt_Snum.Text;
        config.Price = this.Price.SelectedValue;
        config.Interval = this.Interval.SelectedValue;
        so.Update(config);
        // The alert runs in the browser, then the page reloads from the saved configuration.
        Response.Write("<script>alert('操作成功！');location.href='Interference.aspx';</script>");
    }
    /// <summary>
    /// Keeps the visible rows in step with the Start choice on postback. It only changes
    /// visibility; nothing is saved until Button1 is clicked.
    /// </summary>
    protected void RadioButtonList1_SelectedIndexChanged(object sender, System.EventArgs e)
    {
        switch (this.Start.SelectedValue)
        {
            case "1":
                {
                    this.t1.Visible = false;
                    this.t2.Visible = false;
                    this.t3.Visible = false;
                    break;
                }
            case "2":
                {
                    this.t1.Visible = true;
                    this.t2.Visible = true;
                    this.t3.Visible = true;
                    this.mnum.Visible = false;
                    this.pnum.Visible = true;
                    this.snum.Visible = false;
                    break;
                }
            case "3":
                {
                    this.t1.Visible = true;
                    this.t2.Visible = true;
                    this.t3.Visible = true;
                    this.mnum.Visible = true;
                    this.pnum.Visible = false;
                    this.snum.Visible = false;
                    break;
                }
            case "4":
                {
                    this.t1.Visible = true;
                    this.t2.Visible = true;
                    this.t3.Visible = true;
                    this.mnum.Visible = false;
                    this.pnum.Visible = false;
                    this.snum.Visible = true;
                    break;
                }
        }
    }
    private EvreTix.BLL.B_User ull = new EvreTix.BLL.B_User();

    private EvreTix.BLL.B_Admin badmin = new EvreTix.BLL.B_Admin();
}
/// <summary>
/// Page whose code only checks the admin login on load.
/// </summary>
public class manage_Shop_BidManage_BuyPaiBaolog : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;

    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }

    protected void Page_Load(object sender, System.EventArgs e)
    {
        badmin.CheckIsLogin();
    }
    private EvreTix.BLL.B_Admin badmin = new EvreTix.BLL.B_Admin();
}
/// <summary>
/// Paged list of auction records for the cid in the query string, with single-row and checked-row
/// delete. Each delete removes the database rows, the record's XML file and its row in
/// Directory.config.
/// </summary>
public class manage_Shop_BidManage_ShowBuyer : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    private EvreTix.BLL.B_Compete bcompete = new EvreTix.BLL.B_Compete();

    private EvreTix.BLL.B_User buser = new EvreTix.BLL.B_User();

    private EvreTix.BLL.B_Product bll = new EvreTix.BLL.B_Product();

    private EvreTix.BLL.B_Node bNode = new EvreTix.BLL.B_Node();

    private EvreTix.BLL.B_Model bmode = new EvreTix.BLL.B_Model();

    /// <summary>
    /// NodeID and tempnodeid are both read from the NodeID query value in BindDataSource; NodeID
    /// also goes into the pager links.
    /// </summary>
    public int NodeID;

    private EvreTix.BLL.B_Auction Auction = new EvreTix.BLL.B_Auction();

    private EvreTix.BLL.B_Admin badmin = new EvreTix.BLL.B_Admin();

    protected int tempnodeid;

    protected System.Web.UI.HtmlControls.HtmlHead Head1;

    protected System.Web.UI.HtmlControls.HtmlGenericControl nocontent;

    protected System.Web.UI.WebControls.Repeater repter;

    protected System.Web.UI.WebControls.CheckBox CheckSelectAll;

    protected System.Web.UI.WebControls.Button BtnDelete;

    protected System.Web.UI.WebControls.Label Allnum;

    protected System.Web.UI.WebControls.Label Toppage;

    protected System.Web.UI.WebControls.Label Nextpage;

    protected System.Web.UI.WebControls.Label Downpage;

    protected System.Web.UI.WebControls.Label Endpage;

    protected System.Web.UI.WebControls.Label Nowpage;

    protected System.Web.UI.WebControls.Label PageSize;

    protected System.Web.UI.WebControls.Label pagess;

    protected System.Web.UI.WebControls.TextBox txtPage;

    protected System.Web.UI.WebControls.DropDownList DropDownList1;

    protected System.Web.UI.WebControls.RangeValidator RangeValidator1;

    protected System.Web.UI.HtmlControls.HtmlGenericControl cont;

    protected System.Web.UI.HtmlControls.HtmlForm form1;

    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }

    /// <summary>
    /// BindDataSource runs on every request. The list binds here only on the first request;
    /// postbacks rebind from the event handlers.
    /// </summary>
    protected void Page_Load(object sender, System.EventArgs e)
    {
        badmin.CheckIsLogin();
        EvreTix.Common.function.AccessRule();
        this.BindDataSource();
        if (!this.IsPostBack)
        {
            this.Bind();
        }
    }

    /// <summary>
    /// Runs the multi-login and ProductManage permission checks, then reads NodeID from the query
    /// string and keeps it in view state.
    /// </summary>
    private void BindDataSource()
    {
        badmin.CheckMultiLogin();
        if (!(badmin.ChkPermissions("ProductManage")))
        {
            EvreTix.Common.function.WriteErrMsg("没有权限进行此项操作");
        }

        this.tempnodeid = EvreTix.Common.DataConverter.CLng(Request.QueryString["NodeID"]);
        this.NodeID = EvreTix.Common.DataConverter.CLng(Request.QueryString["NodeID"]);
        this.ViewState["NodeID"] = this.NodeID.ToString();
        string xmlPath = "";
        // The node lookup runs only for a positive NodeID; 0 or a missing value skips it.
        if (this.NodeID > 0)
        {
            EvreTix.Model.M_Node node = this.bNode.GetNodeXML(this.NodeID);
            xmlPath = node.ContentModel;
            char[] value = new char[] { ',' };
            xmlPath.Split(value);
        }
    }
    /// <summary>
    /// Returns the product name for an ID, or an empty string when no product is found.
    /// </summary>
    public string GetName(string sid)
    {
        EvreTix.Model.M_Product product = this.bll.GetproductByid(EvreTix.Common.DataConverter.CLng(sid));
        if (product != null)
        {
            return product.Proname;
        }
        return "";
    }

    /// <summary>
    /// Binds one page of auction rows for the query's cid and builds the pager: first, previous,
    /// next and last links, the counters, and a page drop-down.
    /// </summary>
    private void Bind()
    {
        int currentPage = 0;
        // The page stored by a page-size change comes first, then a page number posted from the
        // page drop-down, then CurrentPage in the query string. A value of 0 or less means page 1.
        if (this.ViewState["page"] != null)
        {
            currentPage = EvreTix.Common.DataConverter.CLng(this.ViewState["page"]);
            this.ViewState.Remove("page");
        }
        else if (Request.Form["DropDownList1"] != null)
        {
            currentPage = EvreTix.Common.DataConverter.CLng(Request.Form["DropDownList1"]);
        }
        else
        {
            currentPage = EvreTix.Common.DataConverter.CLng(Request.QueryString["CurrentPage"]);
        }
        // jumppage is the one-based page shown; 0 or less becomes 1.
        int jumppage = currentPage;
        if (currentPage <= 0)
        {
            jumppage = 1;
        }
        // The rows come from the cid query value; no rows shows the no-content panel instead of
        // the list.
        int cid = EvreTix.Common.DataConverter.CLng(Request.QueryString["cid"]);
        System.Data.DataTable dt = this.Auction.GetAuctionById(cid);
        if ((dt != null) && (dt.Rows.Count > 0))
        {
            this.cont.Visible = true;
            this.nocontent.Visible = false;
            // PagedDataSource slices the view into pages. Its PageSize stays at the control
            // default unless txtPage supplies one.
            System.Web.UI.WebControls.PagedDataSource pdsList = new System.Web.UI.WebControls.PagedDataSource();
            pdsList.DataSource = dt.DefaultView;
            pdsList.AllowPaging = true;
            // A posted txtPage overrides the query value. A non-numeric value makes
            // Convert.ToInt32 throw.
            if ((Request.QueryString["txtPage"] != null) && (Request.QueryString["txtPage"] != ""))
            {
                pdsList.PageSize = System.Convert.ToInt32(Request.QueryString["txtPage"]);
            }
            if ((Request.Form["txtPage"] != null) && (Request.Form["txtPage"] != ""))
            {
                pdsList.PageSize = System.Convert.ToInt32(Request.Form["txtPage"]);
            }
            // PagedDataSource counts pages from 0, so page 3 is index 2.
            pdsList.CurrentPageIndex = jumppage - 1;
            // When one page holds every row, paging is reset to the first page whatever was asked
            // for. With 8 rows and size 10, a request for page 3 shows page 1.
            if ((dt != null) && (pdsList.PageSize >= dt.Rows.Count))
            {
                pdsList.CurrentPageIndex = 0;
                jumppage = 1;
            }
            this.repter.DataSource = pdsList;
            this.repter.DataBind();
            this.Allnum.Text = dt.Rows.Count.ToString();
            // 25 rows at size 10 give 3 pages. On page 3, nextPage is clamped to 3 and the next
            // link is disabled; prevPage is 2, so the previous link stays enabled.
            int count = pdsList.PageCount;
            int prevPage = jumppage - 1;
            int nextPage = jumppage + 1;
            // Downpage is the next-page link.
            if (count <= jumppage)
            {
                nextPage = count;
                this.Downpage.Enabled = false;
            }
            else
            {
                this.Downpage.Enabled = true;
            }
            // Nextpage is the previous-page link; it is disabled on page 1.
            if (prevPage <= 0)
            {
                prevPage = 0;
                this.Nextpage.Enabled = false;
            }
            else
            {
                this.Nextpage.Enabled = true;
            }
            // The first-page link asks for page 0, which Bind turns into page 1. Query keys match
            // regardless of case, so Currentpage reads the same as CurrentPage.
            this.Toppage.Text = string.Concat(new object[]
            {
                    "<a href=?Currentpage=0&txtPage=",
                    pdsList.PageSize,
                    "&cid=",
                    cid,
                    "&NodeID=",
                    this.NodeID,
                    ">首页</a>"
            });
            if (this.Nextpage.Enabled)
            {
                this.Nextpage.Text = string.Concat(new string[]
                {
                        "<a href=?Currentpage=",
                        prevPage.ToString(),
                        "&cid=",
                        cid.ToString(),
                        "&NodeID=",
                        this.NodeID.ToString(),
                        "&txtPage=",
                        pdsList.PageSize.ToString(),
                        ">上一页</a>"
                });
            }
            else
            {
                this.Nextpage.Text = "上一页";
            }
            if (this.Downpage.Enabled)
            {
                this.Downpage.Text = string.Concat(new string[]
                {
                        "<a href=?Currentpage=",
                        nextPage.ToString(),
                        "&cid=",
                        cid.ToString(),
                        "&txtPage=",
                        pdsList.PageSize.ToString(),
                        "&NodeID=",
                        this.NodeID.ToString(),
                        ">下一页</a>"
                });
            }
            else
            {
                this.Downpage.Text = "下一页";
            }
            // The last-page link points to the page count, which is a one-based page number.
            this.Endpage.Text = string.Concat(new object[]
            {
                    "<a href=?Currentpage=",
                    count.ToString(),
                    "&cid=",
                    cid.ToString(),
                    "&txtPage=",
                    pdsList.PageSize.ToString(),
                    "&NodeID=",
                    this.NodeID.ToString(),
                    "   >尾页</a>"
            });
            this.Nowpage.Text = jumppage.ToString();
            this.PageSize.Text = count.ToString();
            this.txtPage.Text = pdsList.PageSize.ToString();
            // The drop-down is rebuilt with pages 1 to count on every bind, so it always matches
            // the current page size.
            this.DropDownList1.Items.Clear();
            for (int i = 1; i <= count; i++)
            {
                this.DropDownList1.Items.Add(i.ToString());
            }
            // Selects the current page. The return only ends Bind early, because this loop is its
            // last step.
            for (int i = 0; i < this.DropDownList1.Items.Count; i++)
            {
                if (this.DropDownList1.Items[i].Value == this.Nowpage.Text)
                {
                    this.DropDownList1.SelectedValue = this.Nowpage.Text;
                    return;
                }
            }
        }
        else
        {
            this.cont.Visible = false;
            this.nocontent.Visible = true;
        }
    }
    /// <summary>
    /// Handles the row link with command "del"; the command argument is the group ID.
    /// </summary>
    protected void repter_ItemCommand(object source, System.Web.UI.WebControls.RepeaterCommandEventArgs e)
    {
        if (e.CommandName == "del")
        {
            int groupid = EvreTix.Common.DataConverter.CLng(e.CommandArgument);
            EvreTix.Model.M_Compete mucompete = this.bcompete.GetSelect(groupid);
            if (mucompete != null && mucompete.ID > 0)
            {
                // The database delete goes first. The file and directory entry are removed only
                // when it succeeds and the file exists, so a failed delete leaves both in place.
                bool blc = this.bcompete.DeleteByGroupID(groupid);
                if (blc && EvreTix.Common.FileSystemObject.IsExist(Server.MapPath(mucompete.CompeteXmlName), EvreTix.Common.FsoMethod.File))
                {
                    EvreTix.Common.FileSystemObject.Delete(Server.MapPath(mucompete.CompeteXmlName), EvreTix.Common.FsoMethod.File);
                    // Directory.config is an XML index of the records, read with DocumentElement
                    // as the root.
                    string dirPath = EvreTix.Components.SiteConfig.SiteMapath() + "Action/ActionXml/Directory.config";
                    System.Data.DataSet ds = EvreTix.Common.FileSystemObject.ReadXML(dirPath, "DocumentElement");
                    System.Data.DataTable dt1 = new System.Data.DataTable();
                    // Without a table, the empty DataTable has no ID column, so the cleanup below
                    // is skipped.
                    if (ds != null && ds.Tables.Count > 0)
                    {
                        dt1 = ds.Tables[0];
                    }
                    if (dt1.Columns.Contains("ID"))
                    {
                        // Rows are matched on ID as a quoted string in the Select filter.
                        System.Data.DataRow[] ds1s = dt1.Select("ID='" + mucompete.ID + "'");
                        if (ds1s != null)
                        {
                            for (int j = 0; j < ds1s.Length; j++)
                            {
                                // Delete only marks rows; WriteXml then writes the data set
                                // without them, which removes the entry from the file.
                                ds1s[j].Delete();
                            }
                            ds.WriteXml(dirPath);
                        }
                    }
                }
            }
            // Rebinds so the deleted row disappears, whatever the outcome of the delete.
            this.Bind();
        }
    }
    /// <summary>
    /// Returns the user name for an ID string, or an empty string when no user matches.
    /// </summary>
    public string GetAdminName(string name)
    {
        int id = EvreTix.Common.DataConverter.CLng(name);
        EvreTix.Model.M_UserInfo mu = this.buser.GetUserByUserID(id);
        if (mu != null && mu.UserID > 0)
        {
            return mu.UserName;
        }
        return "";
    }
    /// <summary>
    /// Every data row's delete link is enabled and asks for confirmation in the browser before
    /// posting back.
    /// </summary>
    protected void repter_ItemDataBound(object sender, System.Web.UI.WebControls.RepeaterItemEventArgs e)
    {
        // Header, footer and separator items have no delete link, so only data rows are handled.
        if (e.Item.ItemType == System.Web.UI.WebControls.ListItemType.AlternatingItem || e.Item.ItemType == System.Web.UI.WebControls.ListItemType.Item)
        {
            System.Web.UI.WebControls.LinkButton linkdel = e.Item.FindControl("del") as System.Web.UI.WebControls.LinkButton;
            linkdel.Enabled = true;
            linkdel.OnClientClick = "return confirm('确定删除？')";
        }
    }
    /// <summary>
    /// A new page size jumps back to page 1 through the ViewState entry that Bind reads first.
    /// </summary>
    protected void txtPage_TextChanged(object sender, System.EventArgs e)
    {
        this.ViewState["page"] = "1";
        this.Bind();
    }
    /// <summary>
    /// Bind reads the posted drop-down value as the page number.
    /// </summary>
    protected void DropDownList1_SelectedIndexChanged(object sender, System.EventArgs e)
    {
        this.Bind();
    }
    /// <summary>
    /// Sets every row's chkSel box to match the select-all box; it changes only the checkboxes on
    /// the page, not the data.
    /// </summary>
    protected void CheckSelectAll_CheckedChanged(object sender, System.EventArgs e)
    {
        for (int i = 0; i < this.repter.Items.Count; i++)
        {
            System.Web.UI.WebControls.CheckBox ch = (System.Web.UI.WebControls.CheckBox)repter.Items[i].FindControl("chkSel");
            if (this.CheckSelectAll.Checked)
            {
                ch.Checked = true;
            }
            else
            {
                ch.Checked = false;
            }
        }
    }
    /// <summary>
    /// Bulk delete over the checked rows. Bids with ComState 2 are skipped. The XML file and its
    /// Directory.config entry are removed only when the database delete succeeded and the file
    /// exists; a failure shows an alert. The list is rebound at the end.
    /// </summary>
    protected void BtnDelete_Click(object sender, System.EventArgs e)
    {
        int groupid = 0;
        for (int i = 0; i <= this.repter.Items.Count - 1; i++)
        {
            System.Web.UI.WebControls.CheckBox ch = (System.Web.UI.WebControls.CheckBox)repter.Items[i].FindControl("chkSel");
            if (ch.Checked)
            {
                // Each row's hfId hidden field holds its group ID.
                groupid = EvreTix.Common.DataConverter.CLng((this.repter.Items[i].FindControl("hfId") as System.Web.UI.WebControls.HiddenField).Value);
                EvreTix.Model.M_Compete mucompete = this.bcompete.GetSelect(groupid);
                if (mucompete.ComState != 2)
                {
                    bool blc = this.bcompete.DeleteByGroupID(groupid);
                    if (!blc)
                    {
                        // The alert is written per failing row and the loop goes on with the
                        // remaining checked rows.
                        Response.Write("<script>alert('删除失败，请重新选择！')</script>");
                    }
                    if (blc && EvreTix.Common.FileSystemObject.IsExist(Server.MapPath(mucompete.CompeteXmlName), EvreTix.Common.FsoMethod.File))
                    {
                        EvreTix.Common.FileSystemObject.Delete(Server.MapPath(mucompete.CompeteXmlName), EvreTix.Common.FsoMethod.File);
                        string pdpath = EvreTix.Components.SiteConfig.SiteMapath() + "Action/ActionXml/Directory.config";
                        System.Data.DataSet ds = EvreTix.Common.FileSystemObject.ReadXML(pdpath, "DocumentElement");
                        System.Data.DataTable dt = new System.Data.DataTable();
                        if (ds != null && ds.Tables.Count > 0)
                        {
                            dt = ds.Tables[0];
                        }
                        if (dt.Columns.Contains("ID"))
                        {
                            System.Data.DataRow[] dr = dt.Select("ID='" + mucompete.ID + "'");
                            if (dr != null)
                            {
                                for (int j = 0; j < dr.Length; j++)
                                {
                                    dr[j].Delete();
                                }
                                ds.WriteXml(pdpath);
                            }
                        }

                    }

                }
            }
        }
        // Rebinds once, after all the checked rows are processed.
        this.Bind();
    }
}
