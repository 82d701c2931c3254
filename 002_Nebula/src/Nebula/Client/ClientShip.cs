namespace Nebula.Client
{
    /// <summary>
    /// The player's ship: fitted modules and weapon.
    /// </summary>
    public class ClientShip
    {
        public ClientShipModel ShipModel { get; } = new ClientShipModel();

        public ClientShipWeapon Weapon { get; } = new ClientShipWeapon();
    }
}
