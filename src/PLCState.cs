using System.Windows.Forms;

namespace TelmeRel
{
    public class PLCState : Form
    {

    }
}
