/// <summary>
/// What a PowerUp grants when picked up.
/// </summary>
public enum PowerUpType { Health, Shield, SuperBullets }
