/*
 * Empty MonoBehaviour that adds no behaviour when attached.
 */
using UnityEngine;

namespace Misc
{
    public class ScreenshotController : MonoBehaviour
    { }
}
