// Stand-in for TextMeshPro, not its code: the one text component that the scripts in src/ set.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text;
    }
}
