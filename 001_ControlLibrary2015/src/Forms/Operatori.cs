/*
 * Holds an operator symbol given at construction and exposes it read-only.
 */
namespace ControlLibrary2015.Forms
{
    public class Operatori
    {
        private string _operator;
        
        public Operatori(string simbolOperator)
        {
            _operator = simbolOperator;
        }

        public string Operator { get { return _operator; } }
    }
}
