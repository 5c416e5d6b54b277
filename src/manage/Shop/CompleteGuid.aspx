<%@ Page Language="C#" AutoEventWireup="true" Inherits="manage_Shop_CompleteGuid" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>已完成竞拍导航</title>
    <script type="text/javascript">
        function gotourl(url) {
            location.href = url;
        }
    </script>
</head>
<body>
    <form id="formGuide" runat="server">
        <asp:TreeView ID="tvNav" runat="server" ShowLines="true" />
    </form>
</body>
</html>
