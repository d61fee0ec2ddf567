<%@ Page language="c#" AutoEventWireup="false" Inherits="renbetra.reg" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>用户注册</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<h2>用户注册</h2>
			<p>用户名：<asp:TextBox id="txtUserName" runat="server"></asp:TextBox></p>
			<p>密码：<asp:TextBox id="txtPassWord" runat="server" TextMode="Password"></asp:TextBox></p>
			<p>真实姓名：<asp:TextBox id="txtUser" runat="server"></asp:TextBox></p>
			<p>性别：<asp:DropDownList id="ddlSex" runat="server">
					<asp:ListItem>男</asp:ListItem>
					<asp:ListItem>女</asp:ListItem>
				</asp:DropDownList></p>
			<p>职业：<asp:TextBox id="txtJob" runat="server"></asp:TextBox></p>
			<p>手机号：<asp:TextBox id="txtPhone" runat="server"></asp:TextBox></p>
			<p>收货地址：<asp:TextBox id="txtDress" runat="server"></asp:TextBox></p>
			<asp:Button id="btnReg" runat="server" Text="注册"></asp:Button>
			<asp:HyperLink id="HyperLink1" runat="server" NavigateUrl="index.aspx">返回首页</asp:HyperLink>
		</form>
	</body>
</HTML>
