using UnityEngine;

namespace Mirinia.Velbevia.GamePlayUI
{
    /// <summary>
    /// Has no behaviour of its own beyond what PanelBase provides.
    /// </summary>
    public class KilledPanel : PanelBase
    {
    }
}
