/*
 * Blocking HTTP helpers built on HttpWebRequest, plus random ID generators. GET and POST both
 * encode parameters with GetDicStringFormat, read the UTF-8 response body and return it. If
 * anything throws, they log an error and return an empty string. AsyncHttpGet runs a GET on a new
 * thread and passes the result to a callback.
 */
using UnityEngine;
using System;
using System.Net;
using System.IO;
using System.Text;
using System.Collections.Generic;

public class HttpUtils : MonoBehaviour {
	private static string GetGuid(){
		return Guid.NewGuid ().ToString ();
	}
	//生成16进制guid
	public static string GuidTo16String()
	{
		long i = 1;
		// Multiplies (byte + 1) over all 16 GUID bytes, where the +1 stops a zero byte from
		// zeroing the product. The long product wraps in C#'s default unchecked context.
		foreach (uint b in Guid.NewGuid().ToByteArray()){
			i *= (b + 1);
		}
		// Subtracts the current tick count and formats the result as lowercase hex.
		return string.Format("{0:x}", i - DateTime.Now.Ticks);
	}
	//生成long类型
	public static long GuidToLongID()
	{
		byte[] buffer = Guid.NewGuid().ToByteArray();
		// Reads the first 8 of the GUID's 16 bytes as an Int64 in the machine's byte order.
		return BitConverter.ToInt64(buffer, 0);
	}

	public static string HttpGet(string url,Dictionary<string,string> paramsDic)
	{
		string resultStr = string.Empty;

		try{
			// A null or empty dictionary leaves the URL unchanged.
			if(paramsDic != null && paramsDic.Count>0){
				string dicStr = GetDicStringFormat(paramsDic);
				url = url+"?"+dicStr;
			}
			Debug.Log ("HttpGet URL:"+url);
			HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;    
			request.Method = "GET";    
			request.ContentType = "text/html;charset=UTF-8;";    
			HttpWebResponse WebRes = request.GetResponse() as HttpWebResponse;
			Stream responseStream = WebRes.GetResponseStream();    
			StreamReader reader = new StreamReader(responseStream, Encoding.GetEncoding("utf-8"));
			resultStr = reader.ReadToEnd();
			reader.Close();
			WebRes.Close();
		}catch{
			Debug.LogError("网络异常(HttpGet)");
		}


		return resultStr;
	}
	//提交表单
	public static string HttpPost_Dic(string Url,Dictionary<string,string> paramsDic){
		string resultStr = string.Empty;
		try{
			string dicStr = GetDicStringFormat (paramsDic);
			Debug.Log ("发送请求信息:"+ dicStr);
			//创建Http请求
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Url);
			//请求方式
			request.Method = "POST";
			request.ContentType = "application/x-www-form-urlencoded";
			request.ProtocolVersion = HttpVersion.Version10;
			//要发送给客户端的 参数信息
			byte[] bts = Encoding.UTF8.GetBytes(dicStr);
			//指定要上传的数据的长度
			request.ContentLength = bts.Length;
			//获取上传的流
			Stream upload = request.GetRequestStream();
			//将数据写入流（上传数据）
			upload.Write(bts, 0, bts.Length);
			upload.Close();
			//获取服务器返回信息
			HttpWebResponse response = (HttpWebResponse)request.GetResponse();
			//获取响应流
			Stream receive = response.GetResponseStream();
			StreamReader reader = new StreamReader(receive, Encoding.GetEncoding("utf-8"));
			resultStr = reader.ReadToEnd();
			reader.Close();
			receive.Close();
			response.Close();
		}catch{
			Debug.LogError("网络异常(HttpPost_Dic)");
		}
		return resultStr;
	}
	public static void AsyncHttpGet(string url,Dictionary<string,string> paramsDic, Action<string> callback)
	{
		System.Threading.Thread thd = new System.Threading.Thread(() => {
			// The callback runs on the new thread, not on Unity's main thread, and receives an
			// empty string on failure.
			callback(HttpGet(url, paramsDic));
		});
		thd.Start ();

	}
	public static string GetDicStringFormat(Dictionary<string,string> paramsDic){
		string str = string.Empty;
		bool notFirst = false;
		foreach (KeyValuePair<string,string> kvp in paramsDic) {
			if (notFirst) {
				str += "&";
			} else {
				notFirst = true;
			}
			// Example: {"a":"x y","b":"1"} gives "a=x%20y&b=1". Pair order follows the
			// dictionary's enumeration order.
			str += (Uri.EscapeDataString(kvp.Key) + "=" + Uri.EscapeDataString(kvp.Value));
		}
		return str;
	}
}
