// Stand-in for Odin Inspector's SerializedMonoBehaviour: a MonoBehaviour whose fields Odin serializes.
using UnityEngine;

namespace Sirenix.OdinInspector
{
    public class SerializedMonoBehaviour : MonoBehaviour
    {
    }
}
