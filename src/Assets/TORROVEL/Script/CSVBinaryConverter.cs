/*
 * Converts CSV text into a binary ".bytes" file. Write reads the text through
 * CSVReader.LoadFromText with a callback for each line. Row 0 is the header: parseHeader turns the
 * type marker in each header cell into a list of type codes. Every later cell becomes a DataChunk
 * holding its type, text and byte size. outBinary then writes two counts, followed by each chunk's
 * type, size and payload. getLength and getBytes must agree on sizes: UTF-8 byte count for
 * strings, 4 bytes for int and float.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;

namespace TORROVEL
{
	public class CSVBinaryConverter
	{
		public const string TYPE_INT = "(1)_";
		public const string TYPE_STRING = "(2)_";
		public const string TYPE_FLOAT = "(3)_";

		public CSVBinaryConverter()
		{
			
		}
		
		public bool Write(string path, string outPath, string data)
		{
			List<int> headerList = new List<int>();
			List<DataChunk> dataList = new List<DataChunk>();
			string[] headerItems = new string[0];
			
			// Called once per CSV line. Data cells under an empty header cell are skipped, and
			// column advances only over typed columns, so it stays aligned with headerList.
			// Example: header ["a(1)_", "", "b(2)_"] and row ["5", "x", "hi"] give an INT chunk
			// "5" of size 4, skip "x", then a STRING chunk "hi" of size 2.
			Action<int,string[]> lineAction = delegate(int line, string[] items)
			{
				if(line == 0)
				{
					headerItems = items;
					if(parseHeader(items,headerList) == false)
					{
					}
				}
				else
				{
					int column = 0;
					for(int i = 0; i < items.Length; ++i)
					{
						if(i < headerItems.Length && string.IsNullOrEmpty(headerItems[i]))
						{
							continue;
						}
						if(column >= headerList.Count)
						{
							break;
						}
						E_CSVType type = (E_CSVType)headerList.ElementAt(column++);
						int size = 0;
						// An empty cell keeps size 0, so outBinary writes only its type and size,
						// with no payload.
						if(items[i].Length == 0 || items[i] == string.Empty)
						{
							dataList.Add(new DataChunk(type,string.Empty,size));
						}else{
							size = getLength(type,items[i]);
							dataList.Add(new DataChunk(type,items[i],size));
						}
					}
				}
			};
			
			bool ret = CSVReader.LoadFromText(data, lineAction);
			if(ret == false)
			{
				return false;
			}
			
			// outPath is joined without a separator, so it must end with one. Example:
			// "Data/item.csv" with "Out/" becomes "Out/item.bytes".
			string outFileName = Path.GetFileNameWithoutExtension(path);
			
			string outFilePath = outPath + outFileName + ".bytes";
			
			ret = outBinary(outFilePath, headerList, dataList);
			headerList = null;
			dataList = null;
			
			return ret;
		}
		
		private bool outBinary(string outPath,List<int> headerList, List<DataChunk> dataList)
		{
			bool ret = true;
			
			// FileMode.Create replaces any existing file.
			FileStream fs = File.Open(outPath,FileMode.Create);
			BinaryWriter writer = new BinaryWriter(fs,System.Text.Encoding.UTF8);
			
			writer.Seek(0, SeekOrigin.Begin); 
			
			// Layout: int32 typed-column count, int32 chunk count, then for each chunk an int32
			// type, an int32 size and Size bytes.
			writer.Write(headerList.Count);
			writer.Write(dataList.Count);
			
			for(int i = 0; i < dataList.Count; ++i)
			{
				DataChunk chunk = dataList.ElementAt(i);
				
				writer.Write((int)chunk.Type);
				writer.Write(chunk.Size);
				
				if(chunk.Size <= 0)
				{
					continue;
				}
				
				byte[] data = getBytes(chunk.Type,chunk.TextData);
				
				if(data == null)
				{
					Debug.LogError("bad type.?" + outPath);
					
					ret = false;
					
				}
				
				writer.Write(data);
			}
			writer.Close();
			fs.Close();
			return ret;
		}
		
		
		/// <summary>
		/// Empty cells are skipped, as in Write, so the list holds one code per typed column. A
		/// marker may appear anywhere in the cell and is tested in the order INT, STRING, FLOAT.
		/// The first cell with no marker returns false, leaving earlier codes in the list.
		/// </summary>
		private bool parseHeader(string[] items, List<int> headerList)
		{
			for( int i = 0; i < items.Length; i ++)
			{
				if(items[i] == string.Empty || items[i].Length == 0)
				{
					continue;
				}
				if (items [i].IndexOf (TYPE_INT) != -1) {
					headerList.Add((int)E_CSVType.INT);
				}
				else if(items[i].IndexOf(TYPE_STRING) != -1)	{
					headerList.Add((int)E_CSVType.STRING);
				} else if(items[i].IndexOf(TYPE_FLOAT) != -1) {
					headerList.Add((int)E_CSVType.FLOAT);
				}else{
					return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// The value must equal the length of getBytes' output; a string's size is its UTF-8 byte
		/// count, so "é" counts as 2.
		/// </summary>
		private int getLength(E_CSVType type, string item)
		{
			if( type == E_CSVType.STRING)
			{
				return System.Text.Encoding.UTF8.GetBytes(item).Length;
			}
			else if(type == E_CSVType.FLOAT)
			{
				return sizeof(Single);
			}
			else if(type == E_CSVType.INT)
			{
				return sizeof(Int32);
			}
			
			return 0;
		}
		
		/// <summary>
		/// Numbers are parsed with Convert using the current culture, and BitConverter lays the
		/// bytes out in machine order. An empty numeric cell becomes 0. A type that does not match,
		/// or a parse that fails, returns null.
		/// </summary>
		private byte[] getBytes(E_CSVType type, string item)
		{
			if(type == E_CSVType.STRING)
			{
				try
				{
					return System.Text.Encoding.UTF8.GetBytes(item);
				}
				catch(Exception e)
				{
					
				}
			}
			if(type == E_CSVType.FLOAT)
			{
				if(string.IsNullOrEmpty(item) == true)
				{
					item = "0";
				}
				try
				{
					return BitConverter.GetBytes(Convert.ToSingle(item));
				}
				catch(Exception e)
				{
					
				}
			}
			
			if(type == E_CSVType.INT)
			{
				if(string.IsNullOrEmpty(item) == true)
				{
					item = "0";
				}
				try
				{
					return BitConverter.GetBytes(Convert.ToInt32(item));
				}
				catch(Exception e)
				{
					
				}
			}
			
			return null;
		}

		public class DataChunk
		{
			public E_CSVType Type;
			public int Size;
			public string TextData = string.Empty;
			
			public DataChunk(E_CSVType type, string data, int size)
			{
				Type = type;
				TextData = data;
				Size = size;
			}
		}
	}
}
