using System.Windows.Forms;

namespace TelmeRel
{
    public class FlashPLC : Form
    {

    }
}
