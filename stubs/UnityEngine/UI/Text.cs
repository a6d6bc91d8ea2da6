// Part of the engine stand-in: a UI text keeps its string and style; nothing is drawn or laid out.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        internal string m_Text = "";
        internal Font m_Font;
        internal int m_FontSize = 14;
        internal FontStyle m_FontStyle;
        internal TextAnchor m_Alignment;
        internal bool m_RichText = true;
        internal bool m_BestFit;
        internal int m_MinSize = 10, m_MaxSize = 40;
        internal float m_LineSpacing = 1f;
        internal HorizontalWrapMode m_HorizontalOverflow;
        internal VerticalWrapMode m_VerticalOverflow;

        /// <summary>Null is kept as "", as Unity does.</summary>
        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }

        public Font font { get { return m_Font; } set { m_Font = value; } }
        public int fontSize { get { return m_FontSize; } set { m_FontSize = value; } }
        public FontStyle fontStyle { get { return m_FontStyle; } set { m_FontStyle = value; } }
        public TextAnchor alignment { get { return m_Alignment; } set { m_Alignment = value; } }
        public bool supportRichText { get { return m_RichText; } set { m_RichText = value; } }
        public bool resizeTextForBestFit { get { return m_BestFit; } set { m_BestFit = value; } }
        public int resizeTextMinSize { get { return m_MinSize; } set { m_MinSize = value; } }
        public int resizeTextMaxSize { get { return m_MaxSize; } set { m_MaxSize = value; } }
        public float lineSpacing { get { return m_LineSpacing; } set { m_LineSpacing = value; } }
        public HorizontalWrapMode horizontalOverflow { get { return m_HorizontalOverflow; } set { m_HorizontalOverflow = value; } }
        public VerticalWrapMode verticalOverflow { get { return m_VerticalOverflow; } set { m_VerticalOverflow = value; } }

        /// <summary>Nothing is laid out: an estimate of half the font size for each character on one line.</summary>
        public virtual float preferredWidth { get { return m_Text.Length * m_FontSize * 0.5f; } }
        public virtual float preferredHeight { get { return m_FontSize * m_LineSpacing * (1 + m_Text.Split('\n').Length - 1); } }
    }
}
