/*
 * Grid operations; Salvare and Renuntare take the implicit values 4 and 5.
 */
namespace ControlLibrary2015.UserControls {

    public enum DRADEREXGridViewOperation {
        None		= 0,
        Adaugare	= 1,
        Modificare	= 2,
        Stergere	= 3,
        Salvare,
        Renuntare
    }
}
