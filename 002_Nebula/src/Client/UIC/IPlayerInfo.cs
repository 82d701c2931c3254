using UnityEngine;

namespace Client.UIC
{
    /// <summary>
    /// The player panel of the HUD: portrait, name, level and experience, health, energy, speed
    /// and position of the ship.
    /// </summary>
    public interface IPlayerInfo
    {
        Sprite Avatar { get; set; }
        string Name { get; set; }
        int Level { get; set; }
        float ProgressExp { get; set; }
        int CurentHP { get; set; }
        int MaxHP { get; set; }
        int CurentEnergy { get; set; }
        int MaxEnegry { get; set; }
        float Speed { get; set; }
        string Position { get; set; }
    }
}
