using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads the gates from the database once; GameManager takes a copy of the list at each game start.
/// </summary>
public class ReleaseManager : MonoBehaviour
{
    public static ReleaseManager instance;
    public List<Gate> lstGates;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        SQLFormater formater = new SQLFormater("Gates");
        formater._columnHeaders = new List<string> { "GateNumber", "GateScore", "JellyFish", "Two", "PacMan", "Diamond", "MinSpeed", "MaxSpeed" };
        // The columns hold text, so the gate number is compared as a number.
        formater._orderByColumn = new List<string> { "CAST(GateNumber AS INTEGER)" };
        formater._orderAscending = true;

        lstGates = new List<Gate>();
        foreach (DataRow row in DAL.Select(formater).Rows)
        {
            Gate gate = new Gate();
            gate.GateScore = int.Parse(row["GateScore"].ToString());
            gate.JellyFishNum = int.Parse(row["JellyFish"].ToString());
            gate.TwoOrbsChance = float.Parse(row["Two"].ToString());
            gate.CherryChance = float.Parse(row["PacMan"].ToString());
            gate.DiamondChance = float.Parse(row["Diamond"].ToString());
            gate.MinSpeed = float.Parse(row["MinSpeed"].ToString());
            gate.MaxSpeed = float.Parse(row["MaxSpeed"].ToString());
            lstGates.Add(gate);
        }
    }
}
