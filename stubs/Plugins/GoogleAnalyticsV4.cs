// Stand-in for the Google Analytics plugin component; the scripts only hold a field of this type.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
}
