// Replacements for the other assets the scripts name, written from their callers in src/:
// - BeautifulTransitions' TransitionHelper: the in and out animations, which a plain stand-in leaves out;
// - NiobiumStudios' DailyRewardsInterface: the daily rewards window's canvas;
// - TurnTheGameOn's WaypointController: a checkpoint route's count and the next waypoint (the host sets nextWP as the car passes);
// - empty namespaces for those only named in using lines (Doozy, TextMesh Pro, the arcade racing pack, Unity's rendering and event systems).
using UnityEngine;

namespace BeautifulTransitions.Scripts.Transitions
{
    public static class TransitionHelper
    {
        public static void TransitionIn(GameObject transitionGameObject) { }
        public static void TransitionOut(GameObject transitionGameObject) { }
    }
}

namespace NiobiumStudios
{
    public class DailyRewardsInterface : MonoBehaviour
    {
        public Canvas canvas;
    }
}

namespace TurnTheGameOn
{
    public class WaypointController : MonoBehaviour
    {
        public int TotalWaypoints;
        public int nextWP;

        public void ResetMission() { nextWP = 0; }
    }
}

namespace Doozy.Engine.UI { }
namespace Doozy.Engine.Extensions { }
namespace TMPro { }
namespace TurnTheGameOn.ArcadeRacingPack { }
namespace UnityEngine.Rendering { }
namespace UnityEngine.EventSystems { }
