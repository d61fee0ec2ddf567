<%@ Page language="c#" AutoEventWireup="false" Inherits="renbetra.GoodsManagePage" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>商品管理</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<h2>商品管理</h2>
			<asp:DataGrid id="DataGrid2" runat="server">
				<Columns>
					<asp:ButtonColumn Text="删除" ButtonType="PushButton" CommandName="Delete"></asp:ButtonColumn>
				</Columns>
			</asp:DataGrid>
			<p>
				<asp:Label id="Label1" runat="server">商品名称：</asp:Label><asp:TextBox id="txtgoodname" runat="server"></asp:TextBox>
				<asp:Label id="Label2" runat="server">类别：</asp:Label><asp:DropDownList id="ddlsort" runat="server"></asp:DropDownList>
				<asp:Label id="Label3" runat="server">价格：</asp:Label><asp:TextBox id="txtprice" runat="server"></asp:TextBox>
				<asp:Button id="btnadd" runat="server" Text="添加商品"></asp:Button>
			</p>
			<p>
				<asp:Label id="Label4" runat="server">商品编号：</asp:Label><asp:TextBox id="TextBox1" runat="server"></asp:TextBox>
				<asp:Button id="Button1" runat="server" Text="删除商品"></asp:Button>
			</p>
			<h3>评论</h3>
			<asp:DataGrid id="DataGrid1" runat="server"></asp:DataGrid>
			<p>
				<asp:Label id="Label5" runat="server">评论编号：</asp:Label><asp:TextBox id="TextBox2" runat="server"></asp:TextBox>
				<asp:Button id="Button2" runat="server" Text="删除评论"></asp:Button>
			</p>
			<asp:HyperLink id="HyperLink1" runat="server" NavigateUrl="index.aspx">返回首页</asp:HyperLink>
		</form>
	</body>
</HTML>
