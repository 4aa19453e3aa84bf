// Skeleton: throwaway declarations so the build compiles while the real code is written (owner: gameplay). Delete as the real code lands.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using QUADETRA.QUADETRAEventerBus;
using QUADETRA.QUADETRANative;
#pragma warning disable
public class ColorManager
{
    public static Color CollectableColor;
    public static Color White;
    public static Color Teal;
    public static Color Yellow;
    public static Color Blue;
    public static Color MonsterColor;
    public static Color Transparent;
    public static Color32[] JellyColors;
    public static Color32 GetColor() { throw null; }
    public static void ChangeColor(Color32 color) { }
    public static void InitQueue() { }
    public static int GetNextJellyColor() { throw null; }
    public static Color32 GetJellyColor(int colorId) { throw null; }
    public static Color32 GetJellyColorPale(int colorId) { throw null; }
    public static void JellyDestroyed(int colorId) { }
}
public class SpriteManager
{
    public static SpriteManager instance;
    public Sprite GetCurrentOrb() { throw null; }
}
public class Gate
{
    public int JellyFishNum;
    public int GateScore;
    public float TwoOrbsChance;
    public float CherryChance;
    public float DiamondChance;
    public float MinSpeed;
    public float MaxSpeed;
}
public class ReleaseManager
{
    public static ReleaseManager instance;
    public List<Gate> lstGates;
}
public class Collectable : GamePawn
{
    public override void InitMovement() { throw null; }
}
public class EnemyBossController : MonoBehaviour
{
    public void KillInvokes() { }
    public void MakeJelliesDance() { }
}
public class ReskinEnemy : MonoBehaviour
{
}
public class Respawn : MonoBehaviour
{
}
public class ChangeColorTo : MonoBehaviour
{
    public void ChangeColor(Color32 color) { }
}
public class CharacterSounds : MonoBehaviour
{
    public void SetCharacterSound() { }
    public void PlayCharacterSound() { }
}
public class ReviveTimer : MonoBehaviour
{
    public static event Action TimerClicked;
    public static event Action TimerFinished;
    public int GetReviveCost() { throw null; }
    public void StartTimer(int reviveCost, float seconds) { }
    public void StopTimer(bool a, bool b) { }
}
