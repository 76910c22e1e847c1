/*
 * Builds one localized text entry from an XML row: its id, its key and one string per language
 * column, stored under the Locale code. Each string passes through Add, which rewrites the
 * numbered angle-bracket tags into caret markup before storing.
 */
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Text item.
/// </summary>
public class TextItem
{

	public int id;
	public string key;
	public Dictionary<string, string> text;

	public TextItem ()
	{
		text = new Dictionary<string, string>();
	}

	/// <summary>
	/// Parse the specified nodes.
	/// </summary>
	/// <param name="nodes">Nodes.</param>
	public static TextItem parse (XmlNodeList nodes)
	{
		
		TextItem item = new TextItem ();
		
		foreach (XmlNode node in nodes) {
			if (node.Name == "id") {
				item.id = int.Parse (node.InnerText);
			}
			if (node.Name == "english") {
				item.Add(Locale.EN, node.InnerText);
			}
			if (node.Name == "french") {
				item.Add(Locale.FR, node.InnerText);
			}
			if (node.Name == "german") {
				item.Add(Locale.GE, node.InnerText);
			}
			if (node.Name == "italian") {
				item.Add(Locale.IT, node.InnerText);
			}
			if (node.Name == "portugeze") {
				item.Add(Locale.PT, node.InnerText);
			}
			if (node.Name == "spanish") {
				item.Add(Locale.SP, node.InnerText);
			}
			if (node.Name == "key") {
				item.key = node.InnerText;
			}
		}
		return item;
	}
	
	/// <summary>
	/// Add the specified loc and innerText.
	/// </summary>
	/// <param name="loc">Local.</param>
	/// <param name="innerText">Inner text.</param>
	private void Add(string loc, string innerText){
		// <4> and <2> become the same markup, as do <3> and <1>; the replacements run in this
		// fixed order on the raw text.
		innerText = innerText.Replace ("<4>", "^cff0f");
		innerText = innerText.Replace ("<2>", "^cff0f");
		innerText = innerText.Replace ("<3>", "^cffff");
		innerText = innerText.Replace ("<1>", "^cffff");
		// Dictionary.Add throws ArgumentException if a row contains the same language column
		// twice.
		text.Add (loc, innerText);
	}
	
	public override string ToString ()
	{
		// string.Join over the dictionary prints each pair in the form [locale, text].
		return id + " " + key + " " + string.Join (", ", text);
	}

}
