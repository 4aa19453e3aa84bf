using System.Collections.Generic;
using UnityEngine;

public class SkinsPrefsBackup : MonoBehaviour
{
    // The same skins as SSManager.skinsArr
    public List<SSSkin> skinsList;
}
