/*
 * Holds serialized metadata as an array of entries, each pairing a class name string with an
 * integer score, exposed read-only through Param; the importer helper only supplies a key string.
 */
using UnityEngine;
using System;

/// <summary>
/// ClassListImporterUtil
/// </summary>
class ClassListImporterUtil
{
	/// <summary>キーとなる文字列</summary>
	public static readonly string KEY_WORD = "ClassList";
}

/// <summary>
/// メタデータクラス
/// </summary>
public class ClassList : DataClassBase
{
	[SerializeField]
	private InnerClass[] m_Param;

	/// <summary>要素</summary>
	public InnerClass[] Param { get { return m_Param; } }

	[Serializable]
	public class InnerClass
	{
		[SerializeField]
		private int m_Score;
		[SerializeField]
		private string m_ClassName = string.Empty;

		public string ClassName {
			get { return m_ClassName; }
			set { m_ClassName = value; }
		}
		public int Score {
			get { return m_Score; }
			set { m_Score = value; }
		}
	}
}
