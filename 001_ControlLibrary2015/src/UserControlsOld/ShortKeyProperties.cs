/*
 * Holds five letter settings (Adaug, Modific, Sterg, Salvez, Renunt) and a flag that switches four
 * of them to an alternate set. The paired converter lets the property grid show the object as an
 * expandable node listing these properties. ToString supplies the caption shown on the collapsed
 * row.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;

namespace ControlLibrary2015.UserControlsOld
{
    [TypeConverter(typeof(ShortCutKeysConverter))]
    public class ShortCutKeys
    {
        #region Metode public

        public ShortCutKeys()
        {
        }	// end of ShortCutKeys

        #endregion

        #region Overrides

        public override string ToString()
        {
            // A fixed caption for the collapsed grid row, not a summary of the current letters.
            return "ShortCutKeys Properties";
        }	// end of ToString

        #endregion

        #region Campuri private

        private char _adaug = 'A';
        private char _modific = 'M';
        private char _sterg = 'S';
        /// <summary>
        /// Sterg and Salvez both start as 'S', so the default set holds the same letter twice.
        /// </summary>
        private char _salvez = 'S';
        private char _renunt = 'R';
        private bool _useShortcutKeysSet2 = false;

        #endregion

        #region Properties
       
        #region ShortCutKeysProp
        /// <summary>
        /// Each DefaultValue matches its field initializer, so the designer treats unchanged values
        /// as defaults and does not serialize them.
        /// </summary>
        [DefaultValue('A')]
        public char Adaug
        {
            get { return _adaug; }
            set { _adaug = value; }
        }	// end of Adaug

        [DefaultValue('M')]
        public char Modific
        {
            get { return _modific; }
            set { _modific = value; }
        }	// end of Modific

        [DefaultValue('S')]
        public char Sterg
        {
            get { return _sterg; }
            set { _sterg = value; }
        }	// end of Sterg

        [DefaultValue('S')]
        public char Salvez
        {
            get { return _salvez; }
            set { _salvez = value; }
        }	// end of Salvez

        [DefaultValue('R')]
        public char Renunt
        {
            get { return _renunt; }
            set { _renunt = value; }
        }	// end of Renunt

        [DefaultValue(false)]
        public bool UseShortCutKeysSet2
        {
            get { return this._useShortcutKeysSet2; }
            set
            {
                this._useShortcutKeysSet2 = value;

                // The letters are rewritten only when the flag is turned on, and Renunt is never
                // changed. Setting true gives d, o, l, t; setting false afterwards still leaves d,
                // o, l, t.
                if (this._useShortcutKeysSet2)
                {
                    this._adaug = 'd';
                    this._modific = 'o';
                    this._salvez = 'l';
                    this._sterg = 't';
                }
            }
        }

        #endregion

        #endregion
    }	// end of ShortCutKeys

    public class ShortCutKeysConverter : TypeConverter
    {

        #region Public Methods

        public ShortCutKeysConverter()
        {
        }	// end of ShortCutKeysConverter

        /// <summary>
        /// Returning true tells the property grid that the value has sub-properties to expand.
        /// </summary>
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override PropertyDescriptorCollection GetProperties(
                            ITypeDescriptorContext context,
                            Object value,
                            Attribute[] attributes)
        {
            // Ignores value and attributes and returns the descriptors of the ShortCutKeys type,
            // so the grid lists its public properties.
            return TypeDescriptor.GetProperties(typeof(ShortCutKeys));
        }
        #endregion
    }	// end of ShortCutKeysConverter
}
