/*
 * Wraps a StudyLanguage as a combo box item: ToString gives its display text, and equality
 * compares languages only. FillLanguages loads a combo with each enum value that StudyFactory.Get
 * accepts and preselects the saved default. GetSelectedLanguage reads the choice back and stores
 * it as the new default, so the next FillLanguages call preselects it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using PowerLanguage.Common;

internal sealed class StudyLanguageItem
{
    private StudyLanguage m_language;

    private StudyLanguageItem ( StudyLanguage language )
    {
        Language = language;
    }

    private StudyLanguage Language
    {
        get
        {
            return m_language;
        }
        set
        {
            m_language = value;
        }
    }

    /// <summary>
    /// Three languages map to resource strings; any other enum value shows its enum name.
    /// </summary>
    public override string ToString ()
    {
        switch ( Language )
        {
            case StudyLanguage.CS:
                return Resources.aqa ( 705140536 );
            case StudyLanguage.VB:
                return Resources.aqa ( 705140529 );
            case StudyLanguage.Unknown:
                return Resources.aqa ( 705149233 );
            default:
                return Language.ToString ();
        }
    }

    public static StudyLanguage GetSelectedLanguage ( ComboBox comboBox )
    {
        // Throws if nothing is selected, because a null SelectedItem is cast and dereferenced.
        // Reading the language also saves it as the default.
        StudyLanguage language = ( (StudyLanguageItem) comboBox.SelectedItem ).Language;
        LanguageSettings.SetDefaultLanguage ( language );
        return language;
    }

    /// <summary>
    /// Lists the languages the study factory can create studies in and selects the saved default, or
    /// the first item if the default is not listed.
    /// </summary>
    public static void FillLanguages ( ComboBox comboBox , StudyType studyType )
    {
        List<StudyLanguageItem> items = new List<StudyLanguageItem> ();
        foreach ( StudyLanguage language in Enum.GetValues ( typeof ( StudyLanguage ) ) )
        {
            // A language counts as available when StudyFactory.Get returns without throwing
            // KeyNotFoundException.
            if ( CanCreate ( language ) )
            {
                items.Add ( new StudyLanguageItem ( language ) );
            }
        }
        comboBox.Items.AddRange ( items.ToArray () );

        StudyLanguageItem selected;
        // If no available language is the default, the first item is chosen. First throws
        // InvalidOperationException when no language is available at all.
        if ( !items.Any ( IsDefaultLanguage ) )
        {
            selected = items.First ();
        }
        else
        {
            selected = items.Single ( IsDefaultLanguage );
        }
        comboBox.SelectedItem = selected;
    }

    public bool IsSameLanguage ( StudyLanguageItem other )
    {
        if ( ReferenceEquals ( null , other ) )
        {
            return false;
        }
        if ( ReferenceEquals ( this , other ) )
        {
            return true;
        }
        // Compares only the wrapped languages, so two separate items for the same language are
        // equal.
        return Equals ( other.Language , Language );
    }

    public override bool Equals ( object obj )
    {
        if ( ReferenceEquals ( null , obj ) )
        {
            return false;
        }
        if ( ReferenceEquals ( this , obj ) )
        {
            return true;
        }
        // The exact type check rejects any other type, including subclasses, before the cast
        // below.
        if ( obj.GetType () != typeof ( StudyLanguageItem ) )
        {
            return false;
        }
        return IsSameLanguage ( (StudyLanguageItem) obj );
    }

    /// <summary>
    /// Hashes only Language, as Equals compares only Language, so equal items hash alike.
    /// </summary>
    public override int GetHashCode ()
    {
        return Language.GetHashCode ();
    }

    public static bool operator == ( StudyLanguageItem left , StudyLanguageItem right )
    {
        return Equals ( left , right );
    }

    public static bool operator != ( StudyLanguageItem left , StudyLanguageItem right )
    {
        return !Equals ( left , right );
    }

    private static bool CanCreate ( StudyLanguage language )
    {
        try
        {
            StudyFactory.Get ( language );
            return true;
        }
        catch ( KeyNotFoundException )
        {
            return false;
        }
    }

    private static bool IsDefaultLanguage ( StudyLanguageItem item )
    {
        return item.Language == LanguageSettings.GetDefaultLanguage ();
    }
}
