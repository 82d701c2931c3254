/*
 * Serializable zone record holding an id, a description and a position. Its star system link is
 * private and is reached only through the setter and getter.
 */
using System;
using UnityEngine;
using GameMath;
using Nebula;

[Serializable]
public class SpaceZone
{
    public string _zoneId;

    public string _zoneDesc;

    private StarSystem _starSystem;

    public Vector3 pos;

    public SpaceZone() {}

    public void SetStarSystem(StarSystem starSystem)
    {
        this._starSystem = starSystem;
    }

    public StarSystem GetStarSystem()
    {
        return this._starSystem;
    }
}
