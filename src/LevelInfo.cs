/*
 * Serializable per-level data (start, checkpoints, end, time and score) that the Inspector can
 * edit inside another component.
 */
using UnityEngine;

[System.Serializable]
public class LevelInfo
{
    public string levelno;
    public Transform startPoint;
    public Transform[] checkPoints;
    public Transform EndPoint;
    public float levelTime;
    public int levelscore;
}
