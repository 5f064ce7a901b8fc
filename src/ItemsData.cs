/*
 * Builds a table of shop items keyed by ItemName from an XML text asset held by SDKController.
 * Initial replaces itemsInfo with the parsed result, which is null when that asset is missing.
 * Under the root ItemsData element, each child gives its key through a name attribute. Its values
 * come from ItemID, DisplayName, CurrencyNumber, Price and Description child elements.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;

public class ItemsData : MonoBehaviour {
	//读取配置文件的路径
	public static string XML_FILE_PATH{ 
		get{
			return Application.dataPath + "/Resources/Configs";
		}
	}
	//读取配置文件名
	public static string XML_FILE_NAME = "ItemsConfig.xml";
	//保存配置数据
	public static Dictionary<ItemName,ItemUnit> itemsInfo = new Dictionary<ItemName,ItemUnit>();

	//初始化数据
	public static void Initial(){
		itemsInfo = ReadItemsInfoFromXML ();
	}
	private static Dictionary<ItemName,ItemUnit> ReadItemsInfoFromXML(){
		//判断配置文件是否存在
		if (Singleton<SDKController>.Instance.itemDataText == null) {
			Debug.Log ("商品配置信息文件不存在");
			return null;
		}
		Dictionary<ItemName,ItemUnit> dict = new Dictionary<ItemName, ItemUnit> ();   
		XmlDocument xml = new XmlDocument ();   
		// A null resolver keeps the parser from fetching external DTDs or entities.
		xml.XmlResolver = null;
		xml.LoadXml (Singleton<SDKController>.Instance.itemDataText.text);   
		XmlNode xn = xml.SelectSingleNode ("ItemsData"); 
		XmlNodeList xnl = xn.ChildNodes;
		foreach (XmlElement xe in xnl){    
			// Enum.Parse throws on a name that is not an ItemName member, and dict.Add below
			// throws if two items share a name.
			ItemName _itemName = (ItemName)System.Enum.Parse(typeof(ItemName),xe.Attributes["name"].Value);
			string _itemID = string.Empty;
			// Text fields fall back to an empty string when their element has no content.
			if(xe.SelectSingleNode("ItemID").FirstChild != null){
				_itemID = xe.SelectSingleNode("ItemID").FirstChild.Value;
			}
			string _displayName = string.Empty;
			if (xe.SelectSingleNode ("DisplayName").FirstChild != null) {
				_displayName =  xe.SelectSingleNode ("DisplayName").FirstChild.Value;
			}
			// CurrencyNumber and Price have no fallback and must hold text. Price is parsed with
			// the invariant culture, so a dot is always the decimal separator.
			int _currencyNumber = int.Parse(xe.SelectSingleNode ("CurrencyNumber").FirstChild.Value);
			double _price = double.Parse(xe.SelectSingleNode ("Price").FirstChild.Value, System.Globalization.CultureInfo.InvariantCulture);
			string _description = string.Empty;
			if (xe.SelectSingleNode ("Description").FirstChild != null) {
				_description = xe.SelectSingleNode ("Description").FirstChild.Value;
			}
			dict.Add (_itemName, new ItemUnit (_itemID, _displayName, _currencyNumber, _price, _description));
		}
		return dict;
	}
	private string GetXMLNodeValue(XmlNodeList xmlNodeList, string nodeName){
		string nodeValue = string.Empty;
		// Returns the text of the last element named nodeName that has a child node, or an empty
		// string if none matches.
		foreach (XmlElement xe in xmlNodeList) {
			if (xe != null && xe.FirstChild != null && xe.Name == nodeName) {
				nodeValue =  xe.FirstChild.Value;
			}
		}
		return nodeValue;
	}
}
