/*
 * Runs one pooled rocket. Update advances flight time and distance, recycles the rocket past
 * distanceToAlive or timeToAlive, and scales it up with distance. On impact it spawns an explosion
 * and damages every CollideObject in an overlap sphere of the emitter's radius, with a multiplier
 * that grows toward the centre. It then shakes the camera, recycles itself and plays the explosion
 * sound. Damage and radius are read from the RocketEmitter that set itself as emitter at launch.
 */
using UnityEngine;

public class Rocket : Bullet {
	
    public static Vector2 explodeDamageFactorRange = new Vector2(1, 1.5f);

    public RocketEmitter emitter;
    public ParticleSystem particleTrail;

    public static float calcDamageFacotr(Vector3 explodePos, CollideObject ojExploded, float property_damageRadius)
    {
        // Example: radius 5 with the target's centre 1 away gives 1 - 0.2 = 0.8. If the curve
        // returned its input, Lerp(1, 1.5, 0.8) would give 1.4. Anything at or beyond the radius
        // maps to curve(0).
        float factor = Vector3.Distance(ojExploded.getCenter(), explodePos) / property_damageRadius;
        factor = Mathf.Clamp01(1-factor);//越靠近爆破中心,倍率越大
        factor = MonoInstance<GameStateController>.instance.curveExplodeDamage.Evaluate(factor);
        return Mathf.Lerp(explodeDamageFactorRange.x, explodeDamageFactorRange.y, factor);
    }

    public override void hide()
    {
        particleTrail.Stop();
        gameObject.active = false;
    }

    public override void onCollision(RaycastHit hitInfo)
    {
        MonoInstance<FactoryController>.instance.create(ObjectType.PARTICLE_EXPLOSION, transform.position);

        Vector3 explodePos = transform.position;
        // Every collider touched by the sphere is checked, and only those carrying a CollideObject
        // take damage.
        Collider[] colliders = Physics.OverlapSphere(explodePos, emitter.property_damageRadius);

        for (int i = 0; i < colliders.Length; i++)
        {
            CollideObject ojExploded = colliders[i].GetComponent<CollideObject>();

            if (ojExploded != null )
            {
                ojExploded.dieType = ZombieDieType.ROCKET;
                // The push direction is from the blast point to the object's transform, while
                // distance for damage uses its getCenter().
                ojExploded.onExplosion(ojExploded.transform.position - explodePos,
                    emitter.property_damage * calcDamageFacotr(explodePos, ojExploded, emitter.property_damageRadius));
            }
        }

        // Picks the shake variant by whether the blast lies within 20 units of the world origin,
        // using 400 as the squared bound.
        if(explodePos.sqrMagnitude < 20 * 20)
        {
            MonoInstance<CameraController>.instance.shakeExplode(false);
        }
        else
        {
            MonoInstance<CameraController>.instance.shakeExplode(true);
        }

        MonoInstance<FactoryController>.instance.recycle(ObjectType.ROCKET, gameObject);

        MonoInstance<AudioController>.instance.play(AudioType.EXPLODE);
    }

    public override void show()
    {
        base.show();
        particleTrail.Play();
    }

    private void Update()
    {
        timeFlag += Time.deltaTime;
        distanceFlag = timeFlag * speed;

        if (distanceFlag > distanceToAlive || timeFlag > timeToAlive)
        {
            MonoInstance<FactoryController>.instance.recycle(ObjectType.ROCKET, gameObject);
        }

        // Scale grows linearly from 1x at distance 0 to 2x at 40 and stays at 2x beyond, because
        // Lerp clamps; at 20 it is 1.5x.
        transform.localScale = originScale * Mathf.Lerp(1.0f,2.0f,distanceFlag / 40);
    }
}
