using System.Windows.Forms;

namespace TelmeRel
{
    public class PLCConnect : Form
    {

    }
}
