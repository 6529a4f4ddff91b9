// Stand-in for the NJG map plugin namespace that SelectionScene imports; nothing in it is called.
namespace NJG
{
    public class NJGMap : UnityEngine.MonoBehaviour
    {
    }
}
