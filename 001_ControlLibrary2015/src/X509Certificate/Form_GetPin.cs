using System.Windows.Forms;

namespace ControlLibrary2015.X509Certificate
{
	public partial class Form_GetPin : System.Windows.Forms.Form
	{
	}
}
