/*
 * A panel with no behaviour beyond what PanelBase provides.
 */
using UnityEngine;

namespace Mirinia.Smokehead.GamePlayUI
{
    public class KilledPanel : PanelBase
    {
    }
}
