/*
 * Converts objects to and from XML strings with XmlSerializer, and adds string extension methods
 * that forward to these. The generic parameter is named Type, which hides System.Type inside these
 * methods. Deserialize reads through an XmlReader with XmlResolver set to null, so external
 * resources are not resolved.
 */
using UnityEngine;
using System;
using System.IO;
using System.Xml.Serialization;
using System.Xml;

namespace TORROVEL
{
	/// <summary>
	/// XMLデータのシリアライズを補助するクラス
	/// </summary>
	public static class XMLSerializeable
	{
	    /// <summary>
	    /// 指定した型のインスタンスをXMLにシリアライズする
	    /// </summary>
		public static string Serialize<Type>(Type value)
		{
			// The XML is written through a StringWriter, so its declaration reports a UTF-16
			// encoding.
			var writer = new StringWriter();
	        var serializer = new XmlSerializer(typeof(Type));

			serializer.Serialize(writer, value);

			return writer.ToString();
		}

		/// <summary>
		/// XMLアクションからオブジェクトにデシリアライズする
		/// </summary>
		/// <returns>The deserialize.</returns>
		/// <param name="value">Value.</param>
		/// <typeparam name="Type">The 1st type parameter.</typeparam>
	    public static Type Deserialize<Type>(string value)
	    {
			var reader = new StringReader(value);    
			var xmlReader = XmlReader.Create(reader, new XmlReaderSettings { XmlResolver = null });
			var serializer = new XmlSerializer(typeof(Type));
			try
			{
			
				return (Type)serializer.Deserialize(xmlReader);


			}
			catch(Exception p)
			{
				Debug.Log(p.Message);
			}

			return (Type)serializer.Deserialize(xmlReader);



	    }

		public static string ToSerialize<Type>(this Type value)
		{
			return XMLSerializeable.Serialize<Type>(value);
		}

		
		public static Type ToDeserialize<Type>(this string value)
		{
			return XMLSerializeable.Deserialize<Type>(value);
		}

	}


}
