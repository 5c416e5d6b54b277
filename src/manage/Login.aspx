<%-- A plain stand-in for the sign-in service: the name and the password's MD5 are checked against
     the Admin table; on success a new LoginCode is stored on the admin row and, with the AdminID,
     in the session (B_Admin reads both), and the request goes on to ReturnUrl. --%>
<%@ Page Language="C#" AutoEventWireup="true" %>
<script runat="server">
    protected void btnLogin_Click(object sender, EventArgs e)
    {
        byte[] hash = System.Security.Cryptography.MD5.Create().ComputeHash(System.Text.Encoding.UTF8.GetBytes(txtPassword.Text));
        System.Data.DataTable dt = EvreTix.BLL.DBHelper.Query("SELECT AdminID FROM Admin WHERE AdminName = @p0 AND AdminPassword = @p1",
            txtName.Text, BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant());
        if (dt.Rows.Count == 0)
        {
            lblMsg.Text = "用户名或密码错误";
            return;
        }
        string code = Guid.NewGuid().ToString("N");
        EvreTix.BLL.DBHelper.Execute("UPDATE Admin SET LoginCode = @p0 WHERE AdminID = @p1", code, dt.Rows[0]["AdminID"]);
        Session["AdminID"] = dt.Rows[0]["AdminID"];
        Session["LoginCode"] = code;
        string url = Request.QueryString["ReturnUrl"];
        Response.Redirect(url != null && url.StartsWith("/") && !url.StartsWith("//") ? url : "~/manage/Shop/CompleteGuid.aspx");
    }
</script>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>管理员登录</title>
</head>
<body>
    <form id="form1" runat="server">
        <h3>管理员登录</h3>
        <p>用户名：<asp:TextBox ID="txtName" runat="server" /></p>
        <p>密　码：<asp:TextBox ID="txtPassword" runat="server" TextMode="Password" /></p>
        <p><asp:Button ID="btnLogin" runat="server" Text="登录" OnClick="btnLogin_Click" />
           <asp:Label ID="lblMsg" runat="server" ForeColor="Red" /></p>
    </form>
</body>
</html>
