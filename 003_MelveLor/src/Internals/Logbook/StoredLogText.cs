/*
 * Wraps a named text entry whose display value comes from its own stored string or, failing that,
 * from an optional IStoredText source.
 */
namespace MelveLor.Internals.Logbook
{
    public class StoredLogText
    {
        internal StoredLogText(string strCategory, string strEvent, string strStoredText, MelveLor.Logbook.LoggingParameter[] logParams)
		{
		}
	}
			
	public class StoredTexts
	{
		private IStoredText m_text;
		private string m_strName;
		private string m_strStoredText;
		
		internal StoredTexts(IStoredText st, string strName, string strStoredText)
		{
			m_text = st;
			m_strName = strName;
			m_strStoredText = strStoredText;
		}
		
		public override string ToString()
		{
			// The fallback order is stored text, then the source's Text, then Name. For example,
			// an empty stored text with a null source yields Name, because Text returns an empty
			// string.
			if (!string.IsNullOrEmpty(StoredText)) return StoredText;
			if (!string.IsNullOrEmpty(Text)) return Text;
			return Name;
		}
		
		public string Name
		{
			get{ return m_strName;}
		}
		public string StoredText
		{
			get{ return m_strStoredText;}
		}
		public string LocalizableText
		{
			get{ return m_text != null ? m_text.LocalizableText : "";}
		}
		public string Text
		{
			get{ return m_text != null ? m_text.Text : "";}
		}
	}
}
