// Stand-in for Unity's UnityEngine.Animator: plain; it plays nothing, so the parameters set go nowhere.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public void SetInteger(string name, int value) { }
    }
}
