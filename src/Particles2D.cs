/*
 * Emits maxParticles particles at once on Awake, reads them back and zeroes the z of each velocity
 * so the burst spreads only in the XY plane; only the count actually returned is written back.
 */
using UnityEngine;

public class Particles2D : MonoBehaviour {

    ParticleSystem myParticleSystem;

    // Use this for initialization
     void Awake() {
        myParticleSystem = gameObject.GetComponent<ParticleSystem>();

        myParticleSystem.Emit(GetComponent<ParticleSystem>().maxParticles);
        ParticleSystem.Particle[] myParticles = new ParticleSystem.Particle[GetComponent<ParticleSystem>().maxParticles];
        int count = myParticleSystem.GetParticles(myParticles);

        for (int i = 0; i < count; i++) {

            Vector3 particle = myParticles[i].velocity;
            particle.z = 0;
            myParticles[i].velocity = particle;
        }

        myParticleSystem.SetParticles(myParticles, count);
    
    }
}
