/// <summary>
/// Sound groups passed to AudioManager.playCategoryAtPos; turrets use BLASTS.
/// </summary>
public enum AudioCategory
{
    BLASTS, EXPLOSIONS, POPS, CRACKS
}
