<%@ Page Language="C#" AutoEventWireup="true" EnableEventValidation="false" Inherits="manage_Shop_Interference" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>竞拍干扰设置</title>
    <script type="text/javascript">
        // Adds the typed user ID to the chosen users; every chosen item is posted with the form.
        function addUser() {
            var box = document.getElementById("txtUserID");
            var id = box.value.replace(/\s/g, "");
            if (/^\d+$/.test(id)) {
                var option = new Option(id, id);
                option.selected = true;
                document.getElementById("ListBox1").options.add(option);
            }
            box.value = "";
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <h3><asp:Label ID="Label1" runat="server" Text="竞拍干扰设置" /></h3>
        <table>
            <tr>
                <td>干扰模式：</td>
                <td colspan="3">
                    <asp:RadioButtonList ID="Start" runat="server" RepeatDirection="Horizontal" AutoPostBack="true" OnSelectedIndexChanged="RadioButtonList1_SelectedIndexChanged">
                        <asp:ListItem Value="1" Selected="True">不启用</asp:ListItem>
                        <asp:ListItem Value="2">按出价次数</asp:ListItem>
                        <asp:ListItem Value="3">按出价人数</asp:ListItem>
                        <asp:ListItem Value="4">按剩余秒数</asp:ListItem>
                    </asp:RadioButtonList>
                </td>
            </tr>
            <tr id="t1" runat="server">
                <td id="mnum" runat="server">出价人数少于：<asp:TextBox ID="txt_Mnum" runat="server" Width="60" /></td>
                <td id="pnum" runat="server">出价次数少于：<asp:TextBox ID="txt_Pnum" runat="server" Width="60" /></td>
                <td id="snum" runat="server">剩余秒数少于：<asp:TextBox ID="txt_Snum" runat="server" Width="60" /></td>
                <td>干扰次数：<asp:TextBox ID="Times" runat="server" Width="60" />
                    <asp:TextBox ID="TextBox10" runat="server" Visible="false" />
                    出价间隔：<asp:DropDownList ID="Interval" runat="server">
                        <asp:ListItem Value="1">1秒</asp:ListItem>
                        <asp:ListItem Value="3">3秒</asp:ListItem>
                        <asp:ListItem Value="5">5秒</asp:ListItem>
                        <asp:ListItem Value="10">10秒</asp:ListItem>
                    </asp:DropDownList>
                </td>
            </tr>
            <tr id="t2" runat="server">
                <td>出价方式：</td>
                <td colspan="3">
                    <asp:RadioButtonList ID="Price" runat="server" RepeatDirection="Horizontal">
                        <asp:ListItem Value="1" Selected="True">按加价幅度出价</asp:ListItem>
                        <asp:ListItem Value="2">随机加价出价</asp:ListItem>
                    </asp:RadioButtonList>
                </td>
            </tr>
            <tr id="t3" runat="server">
                <td>干扰会员：</td>
                <td colspan="3">
                    <asp:HiddenField ID="hfNum" runat="server" />
                    <%-- The disabled item keeps the list from being empty: Mono's ListBox fails on a post to an empty list. --%>
                    <asp:ListBox ID="ListBox1" runat="server" SelectionMode="Multiple" Rows="6" Width="200">
                        <asp:ListItem Value="" Text="" Enabled="false" style="display:none" />
                    </asp:ListBox>
                    会员ID：<input type="text" id="txtUserID" size="8" />
                    <input type="button" value="添加会员" onclick="addUser()" />
                </td>
            </tr>
        </table>
        <asp:Button ID="Button1" runat="server" Text="保存设置" OnClick="Button1_Click" />
    </form>
</body>
</html>
