<%@ Page Language="C#" AutoEventWireup="true" Inherits="manage_Shop_BidManage_AddPaibao" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>拍宝套餐</title>
</head>
<body>
    <form id="form1" runat="server">
        <h3><asp:Label ID="Label1" runat="server" Text="添加套餐" /></h3>
        <table>
            <tr><td>套餐名称：</td><td><asp:TextBox ID="txt_Tname" runat="server" /></td></tr>
            <tr><td>拍点数：</td><td><asp:TextBox ID="txtPoint" runat="server" /></td></tr>
            <tr><td>套餐图片：</td><td><asp:TextBox ID="txt_Timg" runat="server" /></td></tr>
            <tr><td>售价：</td><td><asp:TextBox ID="txt_Tform" runat="server" /></td></tr>
            <tr><td>赠送拍点：</td><td><asp:TextBox ID="txt_Ito" runat="server" /></td></tr>
            <tr><td>套餐说明：</td><td><asp:TextBox ID="txt_Tinfo" runat="server" TextMode="MultiLine" Rows="4" /></td></tr>
            <tr><td></td><td>
                <asp:Button ID="Button1" runat="server" Text="添加套餐" OnClick="Button1_Click" />
                <asp:Button ID="Button2" runat="server" Text="返回" OnClick="Button2_Click" CausesValidation="false" />
                <asp:HiddenField ID="txt_Tnum" runat="server" Value="0" />
            </td></tr>
        </table>
    </form>
</body>
</html>
