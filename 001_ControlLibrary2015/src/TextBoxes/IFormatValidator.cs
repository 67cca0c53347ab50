/*
 * Contract for text box format validators: a settable Format, read-only pattern, delimiters,
 * replaceable characters, type and empty placeholder, and GetFormattedValue, which turns text into
 * formatted text.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace ControlLibrary2015.TextBoxes {

    public interface IFormatValidator {
        string					Format				{ get; set; }
        string					EmptyValue			{ get; }

        /// <summary>
        /// Browsable(false) hides these members from the designer's property grid.
        /// </summary>
        [Browsable(false)]
        string					FormatPattern		{ get; }

        [Browsable(false)]
        List<string>			FormatDelimiters	{ get; }

        [Browsable(false)]
        List<char>				FormatReplaceableChars { get; }

        [Browsable(false)]
        FormatType				FormatType			{ get; }
        [Browsable(false)]
        char					EmptyChar			{ get; }

        string GetFormattedValue( string text );
    }
}
