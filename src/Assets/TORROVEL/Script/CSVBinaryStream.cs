/*
 * Loads a flat table of typed cells from bytes and answers cell reads by column and line,
 * converting between int, float and text on demand. Load must succeed before reads return anything
 * but defaults, and each Load clears what an earlier one held.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace TORROVEL
{
	/// <summary>
	/// CSVBinaryConverter가 쓴 바이너리 테이블을 읽는다.
	/// (칸 수, 전체 칸 수, 그리고 칸마다 형, 크기, 값)
	/// </summary>
	public class CSVBinaryStream
	{
		private int m_width = 0;
		private List<E_CSVType> m_types = new List<E_CSVType>();
		private List<byte[]> m_datas = new List<byte[]>();

		public bool Load(byte[] bytes)
		{
			m_width = 0;
			m_types.Clear();
			m_datas.Clear();

			// Two 32-bit ints, the width and the cell count, are the smallest valid header, so
			// anything shorter fails at once.
			if (bytes == null || bytes.Length < sizeof(int) * 2)
			{
				return false;
			}

			try
			{
				using (BinaryReader reader = new BinaryReader(new MemoryStream(bytes), Encoding.UTF8))
				{
					m_width = reader.ReadInt32();
					int count = reader.ReadInt32();
					for (int i = 0; i < count; ++i)
					{
						E_CSVType type = (E_CSVType)reader.ReadInt32();
						int size = reader.ReadInt32();
						m_types.Add(type);
						// An empty cell is kept as a null entry so that later cells keep their
						// row-major position.
						m_datas.Add(size > 0 ? reader.ReadBytes(size) : null);
					}
				}
			}
			catch (Exception)
			{
				return false;
			}

			return m_width > 0;
		}

		public int GetWidth()
		{
			return m_width;
		}

		public int GetHeight()
		{
			if (m_width <= 0)
			{
				return 0;
			}
			return m_datas.Count / m_width;
		}

		public int GetInt(short column, short line)
		{
			int cell = getCell(column, line);
			if (cell < 0 || m_datas[cell] == null)
			{
				return 0;
			}

			switch (m_types[cell])
			{
			case E_CSVType.INT: return BitConverter.ToInt32(m_datas[cell], 0);
			// A float cell is cut toward zero, so 2.7 gives 2 and -2.7 gives -2; text that does
			// not parse gives 0.
			case E_CSVType.FLOAT: return (int)BitConverter.ToSingle(m_datas[cell], 0);
			default:
				int result = 0;
				int.TryParse(Encoding.UTF8.GetString(m_datas[cell]), out result);
				return result;
			}
		}

		public float GetFloat(short column, short line)
		{
			int cell = getCell(column, line);
			if (cell < 0 || m_datas[cell] == null)
			{
				return 0f;
			}

			switch (m_types[cell])
			{
			case E_CSVType.FLOAT: return BitConverter.ToSingle(m_datas[cell], 0);
			case E_CSVType.INT: return BitConverter.ToInt32(m_datas[cell], 0);
			default:
				float result = 0f;
				float.TryParse(Encoding.UTF8.GetString(m_datas[cell]), out result);
				return result;
			}
		}

		public string GetString(short column, short line)
		{
			int cell = getCell(column, line);
			if (cell < 0 || m_datas[cell] == null)
			{
				return string.Empty;
			}

			switch (m_types[cell])
			{
			case E_CSVType.INT: return BitConverter.ToInt32(m_datas[cell], 0).ToString();
			case E_CSVType.FLOAT: return BitConverter.ToSingle(m_datas[cell], 0).ToString();
			default: return Encoding.UTF8.GetString(m_datas[cell]);
			}
		}

		private int getCell(short column, short line)
		{
			if (column < 0 || column >= m_width || line < 0)
			{
				return -1;
			}
			int cell = line * m_width + column;
			return cell < m_datas.Count ? cell : -1;
		}
	}
}
