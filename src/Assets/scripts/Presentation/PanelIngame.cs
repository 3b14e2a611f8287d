/*
 * Empty component that exists so the in-game panel can be reached through Singleton<PanelIngame>.
 */
using UnityEngine;

public class PanelIngame : Singleton<PanelIngame>
{

}
