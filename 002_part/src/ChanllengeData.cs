/*
 * Serializable holder pairing two type values with career-child and level data.
 */
using Boo.Lang;
using System;
using UnityEngine;
[Serializable]
public class ChanllengeData {
    public int mType;
    public int mathcType;
    public CareerChildData ccd;
    public LevelData levelData;

    public ChanllengeData() {
    }
}
