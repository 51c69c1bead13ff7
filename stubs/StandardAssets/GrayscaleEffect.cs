// Stand-in for Unity's Standard Assets GrayscaleEffect image effect: a component switched on and off, draws nothing.
using UnityEngine;

public class GrayscaleEffect : MonoBehaviour
{
}
