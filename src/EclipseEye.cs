/*
 * On hit it plays a random death sound, moves to z 1.0, adds deathScore and destroys
 * enemyTransform's parent.
 */
using UnityEngine;

public class EclipseEye : EclipseEnemy
{
    public AudioClip[] deathSounds;
    
    public override void OnHit()
    {
        PlayDeathSound();
        enemyTransform.position = new Vector3(enemyTransform.position.x, enemyTransform.position.y, 1.0f);
        AddScore(deathScore);
        Destroy(enemyTransform.parent.gameObject);
    }

    private void PlayDeathSound()
    {
        if (deathSounds != null && (deathSounds.Length != 0))
        {
            // Random.Range with ints excludes the upper bound, so any index is valid.
            PlayAudioClip(deathSounds[Random.Range(0, deathSounds.Length)]);
        }
    }
}
