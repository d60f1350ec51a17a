/*
 * Keeps the settings panel's box-size texts separately for each box type, so switching to another
 * type and back restores what was typed for it. Current creates a type's entry from the defaults
 * on first use, so every getter and setter works on the entry of the type last chosen through
 * ChangeType. Min and Max give the allowed box-size range for the chosen type. For FixedPrice,
 * both limits scale with the instrument's price step.
 */
using System.Collections.Generic;

using CustomResolutionsTypes;

namespace Renko
{
    /// <summary>
    /// The settings panel's box-size state: the selected box type and, for each type, the box size
    /// and offset texts last entered, with the valid box-size range of the selected type.
    /// </summary>
    public class BoxSize
    {
        /// <summary>
        /// The texts are kept exactly as entered, with no parsing. Each new instance starts from
        /// the default settings turned into strings.
        /// </summary>
        private class Texts
        {
            public string Box = DefaultSettings.BoxSize.ToString();
            public string Trend = DefaultSettings.TrendOffset.ToString();
            public string Reversal = DefaultSettings.ReversalOffset.ToString();
        }

        private readonly IPriceScale m_priceScale;
        private readonly Dictionary<EBoxSizeType, Texts> m_texts = new Dictionary<EBoxSizeType, Texts>();
        private EBoxSizeType m_type = DefaultSettings.BoxSizeType;

        public BoxSize(IPriceScale priceScale)
        {
            m_priceScale = priceScale;
        }

        /// <summary>
        /// Creates the selected type's entry on first access. A type that was never edited
        /// therefore reads the defaults, and an edit changes only the entry of the type selected at
        /// the time.
        /// </summary>
        private Texts Current
        {
            get
            {
                Texts texts;
                if (!m_texts.TryGetValue(m_type, out texts))
                {
                    texts = new Texts();
                    m_texts[m_type] = texts;
                }
                return texts;
            }
        }

        /// <summary>Selects the box type by its display name; an unknown name keeps the type.</summary>
        public void ChangeType(string typeName)
        {
            foreach (EBoxSizeType type in DefaultSettings.GetEnumsList<EBoxSizeType>())
            {
                // Unknown is skipped, so a name that matches it can never select it. If no name
                // matches, the loop ends and m_type stays as it was.
                if (type != EBoxSizeType.Unknown && DefaultSettings.GetBoxSizeTypesName(type) == typeName)
                {
                    m_type = type;
                    return;
                }
            }
        }

        public EBoxSizeType GetBoxSizeType() { return m_type; }

        public string GetBoxSize() { return Current.Box; }
        public string GetTrendOffset() { return Current.Trend; }
        public string GetReversalOffset() { return Current.Reversal; }

        public void ChangeText(string text) { Current.Box = text; }
        public void TrendChangeText(string text) { Current.Trend = text; }
        public void ReversalChangeText(string text) { Current.Reversal = text; }

        /// <summary>One price step of the instrument: point value times minimum movement.</summary>
        private double PriceStep
        {
            // With no price scale the step is 0, which makes both FixedPrice limits 0. Example: a
            // point value of 0.01 and a minimum movement of 25 give a step of 0.25.
            get { return m_priceScale == null ? 0.0 : m_priceScale.PointValue * m_priceScale.MinMovement; }
        }

        public double Min()
        {
            switch (m_type)
            {
                case EBoxSizeType.Percent:
                    return DefaultSettings.MinPercent;
                case EBoxSizeType.FixedPrice:
                    return PriceStep;
            }
            // Points and every other type, Unknown included, use the point limits.
            return DefaultSettings.MinPoints;
        }

        public double Max()
        {
            switch (m_type)
            {
                case EBoxSizeType.Percent:
                    return DefaultSettings.MaxPercent;
                case EBoxSizeType.FixedPrice:
                    // The FixedPrice maximum is MaxPoints steps expressed as a price; with a step
                    // of 0.25 it is MaxPoints × 0.25.
                    return DefaultSettings.MaxPoints * PriceStep;
            }
            return DefaultSettings.MaxPoints;
        }
    }
}
