<%@ Page Language="C#" AutoEventWireup="true" Inherits="manage_Shop_BidManage_BuyPaiBaolog" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>拍宝购买记录</title>
</head>
<body>
    <form id="form1" runat="server">
        <h3>拍宝购买记录</h3>
    </form>
</body>
</html>
