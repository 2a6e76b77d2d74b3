/*
 * Holds head and tail cells; the copy constructor shares both references without cloning them.
 */
using System.Windows.Forms;

namespace TelmeRel
{
    public class AovState
    {
        public BaseCell head;
        public BaseCell tail;

        public AovState() { head = tail = null; }

        public AovState(AovState aovstate)
        {
            head = aovstate.head;
            tail = aovstate.tail;
        }
    }
}
