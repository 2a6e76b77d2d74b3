using System.Windows.Forms;

namespace TelmeRel
{
    public class ReadPLC : Form
    {

    }
}
