// Skeleton: throwaway declarations so the build compiles while the real code is written (owner: menu). Delete as the real code lands.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using QUADETRA.QUADETRAEventerBus;
using QUADETRA.QUADETRANative;
#pragma warning disable
public interface IFormater
{
    string _tableName { get; set; }
    List<string> _columnHeaders { get; set; }
    List<string> _values { get; set; }
    string FormatPragma();
    string FormatSelect();
    string FormatInsert();
    string FormatUpdate();
    string FormatDelete();
    string FormatDrop();
    string FormatCreateTable();
    string FormatAlterTableName(string newTableName);
}
public class BreathingButton : MonoBehaviour
{
    public void KillBreath() { }
    public void DoBreathe() { }
}
public class ElasticButton : MonoBehaviour
{
    public bool DoBreath;
}
public class MoreGamesFeaturing : MonoBehaviour
{
    public static event Action WillEnterBackground;
    public void Generate() { }
    public void Generate(bool flag) { }
}
public class RateUs
{
    public static void EndOfGameTriggerRateUs(string storeUrl) { }
    public static void Activate() { }
}
public class GameServices
{
    public static event Action BackFromAuthentication;
    public void ShowLeaderboard(AndroidLeaderboards leaderboard, TimeScope timeScope) { }
    public void PostScore(int score, AndroidLeaderboards leaderboard) { }
}
public enum AndroidLeaderboards
{
    PlanktonsLeaderboard,
}
public enum iOSLeaderboards
{
}
