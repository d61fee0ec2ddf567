<%@ Page language="c#" AutoEventWireup="false" Inherits="renbetra.usermg" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>用户管理</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<h2>用户管理</h2>
			<asp:DataGrid id="DataGrid1" runat="server"></asp:DataGrid>
			<p>
				<asp:Label id="Label1" runat="server">用户名：</asp:Label><asp:TextBox id="txtUserName" runat="server"></asp:TextBox>
				<asp:CheckBox id="chkUserName" runat="server" Text="按用户名查找"></asp:CheckBox>
				<asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="txtUserName" ErrorMessage="用户名不能为空！"></asp:RequiredFieldValidator>
				<asp:CustomValidator id="CustomValidator1" runat="server" ControlToValidate="txtUserName" ErrorMessage="用户名有误！"></asp:CustomValidator>
			</p>
			<p>
				<asp:Label id="Label2" runat="server">密码：</asp:Label><asp:TextBox id="txtPassWord" runat="server"></asp:TextBox>
				<asp:CheckBox id="chkPassWord" runat="server" Text="按密码查找"></asp:CheckBox>
			</p>
			<p>
				<asp:Label id="Label3" runat="server">类型：</asp:Label>
				<asp:RadioButton id="RadioButton1" runat="server" GroupName="type" Text="public" Checked="True"></asp:RadioButton>
				<asp:RadioButton id="RadioButton2" runat="server" GroupName="type" Text="admin"></asp:RadioButton>
			</p>
			<asp:Button id="btnAdd" runat="server" Text="添加"></asp:Button>
			<asp:Button id="btnEdit" runat="server" Text="修改"></asp:Button>
			<asp:Button id="btnDelete" runat="server" Text="删除"></asp:Button>
			<asp:Button id="btnSearch" runat="server" Text="查找" CausesValidation="False"></asp:Button>
			<asp:HyperLink id="HyperLink1" runat="server" NavigateUrl="index.aspx">返回首页</asp:HyperLink>
		</form>
	</body>
</HTML>
