<%@ Page language="c#" AutoEventWireup="false" Inherits="renbetra.showcart" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>购物车</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<asp:AdRotator id="AdRotator1" runat="server"></asp:AdRotator>
			<h2><asp:Label id="Label1" runat="server"></asp:Label>的购物车</h2>
			<asp:DataGrid id="DataGrid1" runat="server"></asp:DataGrid>
			<p>
				<asp:Label id="Label2" runat="server">合计：</asp:Label><asp:Label id="lbltotal" runat="server"></asp:Label>
			</p>
			<asp:Button id="Button1" runat="server" Text="继续购物"></asp:Button>
			<asp:Button id="Button2" runat="server" Text="退出"></asp:Button>
			<asp:Button id="Button3" runat="server" Text="付款"></asp:Button>
		</form>
	</body>
</HTML>
