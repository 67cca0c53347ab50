/*
 * Immutable snapshot of a range selection passed to ValueChanged handlers: start and end dates
 * plus month and year numbers, any of which may be null.
 */
using System;

namespace ControlLibrary2015.DateTimePickers
{
    /// <summary>
    /// Clasa folosita pentru evenimentul astfel incat sa se comporte ca (de exemplu) ValueChangedEventArgs pentru controale standard
    /// </summary>
    public class ValueChangedEventArgs : EventArgs
    {
        private DateTime? _dataInceput;
        private DateTime? _dataSfarsit;
        private int? _luna;
        private int? _an;

        public ValueChangedEventArgs
        (
            DateTime? dataInceput
           ,DateTime? dataSfarsit
           ,int? luna
           ,int? an
        )
        {
            _dataInceput = dataInceput;
            _dataSfarsit = dataSfarsit;
            _luna = luna;
            _an = an;
        }

        public DateTime? DataInceput
        {
            get
            {
                return _dataInceput;
            }
        }

        public DateTime? DataSfarsit
        {
            get
            {
                return _dataSfarsit;
            }
        }

        public int? Luna
        {
            get
            {
                // A month stored as 0 is reported as null, so handlers see no month for both null
                // and 0; the year is returned as stored.
                return _luna != 0 ? _luna : null;
            }
        }

        public int? An
        {
            get
            {
                return _an;
            }
        }
    }
}
