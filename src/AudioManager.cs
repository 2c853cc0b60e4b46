/*
 * Plays one randomly chosen clip from the array of the requested category as a one-shot sound at a
 * world position.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public AudioClip[] blasts;
    public AudioClip[] explosions;
    public AudioClip[] pops;
    public AudioClip[] cracks;

    public void playCategoryAtPos(AudioCategory category, Vector3 pos)
    {
        if(category == AudioCategory.BLASTS)
        {
            // Random.Range with int arguments excludes the upper bound, so every index is valid.
            // On an empty array it returns 0 and the indexing throws.
            int rand = Random.Range(0, blasts.Length);
            AudioSource.PlayClipAtPoint(blasts[rand], pos);
        } else if(category == AudioCategory.EXPLOSIONS)
        {
            int rand = Random.Range(0, explosions.Length);
            AudioSource.PlayClipAtPoint(explosions[rand], pos);
        }
        else if (category == AudioCategory.POPS)
        {
            int rand = Random.Range(0, pops.Length);
            AudioSource.PlayClipAtPoint(pops[rand], pos);
        }
        else if (category == AudioCategory.CRACKS)
        {
            int rand = Random.Range(0, cracks.Length);
            AudioSource.PlayClipAtPoint(cracks[rand], pos);
        }
    }
}
