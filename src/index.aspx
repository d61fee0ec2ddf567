<%@ Page language="c#" AutoEventWireup="false" Inherits="renbetra.WebForm1" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>徐州商城</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<h2><asp:Label id="Label5" runat="server">徐州商城——手机专卖</asp:Label></h2>
			<asp:AdRotator id="AdRotator1" runat="server"></asp:AdRotator>
			<asp:Panel id="Panel1" runat="server">
				<asp:Label id="Label1" runat="server">用户名：</asp:Label><asp:TextBox id="TextBox1" runat="server"></asp:TextBox>
				<asp:Label id="Label2" runat="server">密码：</asp:Label><asp:TextBox id="TextBox2" runat="server" TextMode="Password"></asp:TextBox>
				<asp:Button id="Button1" runat="server" Text="登录"></asp:Button>
				<asp:Button id="Button2" runat="server" Text="注册"></asp:Button>
			</asp:Panel>
			<asp:Panel id="Panel2" runat="server">
				<asp:Label id="Label3" runat="server"></asp:Label>
				<asp:Button id="Button3" runat="server" Text="退出"></asp:Button>
			</asp:Panel>
			<p>
				<asp:DropDownList id="ddlsort" runat="server" AutoPostBack="True" AppendDataBoundItems="True">
					<asp:ListItem Value="0">全部</asp:ListItem>
				</asp:DropDownList>
				<asp:Button id="Button4" runat="server" Text="查看购物车"></asp:Button>
				<asp:Button id="Button6" runat="server" Text="关闭窗口"></asp:Button>
			</p>
			<asp:DataGrid id="DataGrid1" runat="server" AllowPaging="True" PageSize="5">
				<Columns>
					<asp:ButtonColumn Text="加入购物车" ButtonType="PushButton" CommandName="addcart"></asp:ButtonColumn>
				</Columns>
			</asp:DataGrid>
			<p>
				<asp:Label id="Label6" runat="server">管理员：</asp:Label><asp:TextBox id="TextBox3" runat="server"></asp:TextBox>
				<asp:Label id="Label7" runat="server">密码：</asp:Label><asp:TextBox id="TextBox4" runat="server" TextMode="Password"></asp:TextBox>
				<asp:RadioButton id="RadioButton1" runat="server" GroupName="mg" Text="用户管理" Checked="True"></asp:RadioButton>
				<asp:RadioButton id="RadioButton2" runat="server" GroupName="mg" Text="商品管理"></asp:RadioButton>
				<asp:Button id="Button5" runat="server" Text="管理员登录"></asp:Button>
			</p>
			<asp:HyperLink id="HyperLink1" runat="server" NavigateUrl="index.aspx">返回首页</asp:HyperLink>
		</form>
	</body>
</HTML>
