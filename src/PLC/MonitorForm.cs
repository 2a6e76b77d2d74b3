using System.Windows.Forms;

namespace TelmeRel.PLC
{
    public class Monitor : Form
    {

    }
}
