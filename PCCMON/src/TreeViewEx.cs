/*
 * A TreeView that, when used as a message filter, discards every message numbered 0x203 before
 * dispatch.
 */
using System.Windows.Forms;

namespace PCCMON
{
  public class TreeViewEx : TreeView, IMessageFilter
  {
    public bool PreFilterMessage(ref Message m)
    {
      return m.Msg==0x203;
    }
  }
}
