/*
 * Acts as a small browser for ASP.NET Web Forms pages in tests. Get and Post go through one
 * HttpClient whose cookie container keeps the session between requests, and Send stores the
 * returned HTML and final URL. Post rebuilds the form from that stored HTML, so it only works
 * right after a Get or Post of the page whose controls it names.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

//测试助手：像浏览器一样取页面，带着隐藏字段与会话 cookie 回发表单
public class Browser
{
	static string site=Environment.GetEnvironmentVariable("SITE")??"http://127.0.0.1:8080/";
	HttpClient http=new HttpClient(new HttpClientHandler{CookieContainer=new CookieContainer()}){BaseAddress=new Uri(site)};
	public Uri Url;
	public string Html;

	public string Get(string page)
	{
		return Send(http.GetAsync(page).Result);
	}

	//button：所点按钮的 name，或链接的 __EVENTTARGET；fields：要填的字段
	public string Post(string button,params (string name,string value)[] fields)
	{
		var form=new Dictionary<string,string>{{"__EVENTTARGET",""}};
		foreach(Match m in Regex.Matches(Html,@"<input[^>]*>"))
		{
			string type=Attr(m.Value,"type"),name=Attr(m.Value,"name");
			// Like a browser, Post sends unchecked radios and checkboxes not at all, and sends
			// only the submit button that was clicked.
			if(type=="hidden"||type=="text"||type=="password"||(m.Value.Contains("checked=")&&(type=="radio"||type=="checkbox")))
				form[name]=Attr(m.Value,"value")??"";
			if(name==button&&type=="submit")
				form[name]=Attr(m.Value,"value");
		}
		// A select posts its option marked selected, written before value, or else its first
		// option.
		foreach(Match m in Regex.Matches(Html,@"<select name=""([^""]*)""[^>]*>\s*<option[^>]*value=""([^""]*)""(.*?)</select>",RegexOptions.Singleline))
		{
			var selected=Regex.Match(m.Groups[3].Value,@"selected=""selected"" value=""([^""]*)""");
			form[m.Groups[1].Value]=selected.Success?selected.Groups[1].Value:m.Groups[2].Value;
		}
		// A name that is not a form field is taken as a link's postback target.
		if(!form.ContainsKey(button))
			form["__EVENTTARGET"]=button;
		foreach(var f in fields)
			if(f.value==null) form.Remove(f.name); else form[f.name]=f.value;
		return Send(http.PostAsync(Url,new FormUrlEncodedContent(form)).Result);
	}

	//含有 text 的表格行里按钮或链接的名字
	public string InRow(string text)
	{
		var row=Regex.Match(Html,@"<tr>((?:(?!</tr>).)*"+Regex.Escape(text)+@"(?:(?!</tr>).)*)</tr>",RegexOptions.Singleline).Groups[1].Value;
		// Returns the row's first input name, else the __doPostBack target of its first link.
		return Attr(Regex.Match(row,@"<input[^>]*>").Value,"name")??Regex.Match(row,@"__doPostBack\(&#39;([^&]*)&#39;").Groups[1].Value;
	}

	string Send(HttpResponseMessage r)
	{
		Html=r.Content.ReadAsStringAsync().Result;
		Assert.True(r.IsSuccessStatusCode,Html);
		Url=r.RequestMessage.RequestUri;
		return Html;
	}

	static string Attr(string tag,string name)
	{
		var m=Regex.Match(tag," "+name+@"=""([^""]*)""");
		return m.Success?WebUtility.HtmlDecode(m.Groups[1].Value):null;
	}
}
