using System.Windows.Forms;

namespace TelmeRel.Tool
{
    public class CommentForm : Form
    {

    }
}
