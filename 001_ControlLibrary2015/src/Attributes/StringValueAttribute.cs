/*
 * Attaches one string to whatever it decorates; the constructor stores it, and afterwards only
 * this class or a subclass can change it.
 */
using System;
using System.ComponentModel;

namespace ControlLibrary2015.Attributes
{
    /// <summary>
    /// Descriere text pentru valorile unui Enum
    /// </summary>
    [Description("Este folosit pentru a salva o descriere pentru Enum.")]
    public class StringValueAttribute : Attribute
    {
        public StringValueAttribute(string value)
        {
            this.StringValue = value;
        }

        public string StringValue { get; protected set; }
    }
}
