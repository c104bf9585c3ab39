// Part of the Unity engine stand-in: UnityEngine.Rendering (only named by a using line; holds SortingGroup).
namespace UnityEngine.Rendering
{
    public class SortingGroup : Behaviour
    {
    }
}
