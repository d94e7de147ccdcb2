/*
 * Bundles the game's menu and championship pane components into one serializable object, so a
 * containing component can assign them together in Unity's inspector.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Panes
{
    public MainPane main;
    public NationPickPane nationPick;
    public StadiumPickPane stadiumPick;

    public ChampGroupPane champGroup;
    public ChampLadderPane champLadder;
    public ChampLoadPane champLoad;
    public ChampWonPane champWon;
    public ChampEliminatedPane champEliminated;
    
    public ChallengePane challengePane;
    public ChampPane champPane;
}
