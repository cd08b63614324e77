using UnityEngine;

///<summary>
///<para>Auto destructs a particle system.</para>
///</summary>
[System.Serializable]
public struct clParticleData
{
    public ParticleSystem particleSystem;
    public bool autoDestruct;
    float lifeTime;
    float deathTagTimeStamp;
    bool taggedForDestruction;
    bool forceTimeToLive;
    bool isDead;
    float estimatedAutoDestructLifeTime;

    public void Init()
    {
        taggedForDestruction = false;
        forceTimeToLive = false;
        isDead = false;

        // The implicit Unity bool conversion also catches a destroyed ParticleSystem.
        if (particleSystem == false)
        {
            isDead = true;
            Debug.Log("Warning: No Particle System Attached! System Disabled.");
            return;
        }
        // Estimated end is now plus duration, particle lifetime and start delay; for example at
        // time 10 with 2, 1 and 0.5 it ends at 13.5.
        estimatedAutoDestructLifeTime = Time.time + particleSystem.duration + particleSystem.startLifetime + particleSystem.startDelay;
    }
    public bool Process()
    {
        if (isDead)
            return false;

        if (particleSystem == null)
        {
            isDead = true;
            return false;
        }
        else if (forceTimeToLive)
        {
            // Forced lifetime wins over the estimate once KillLoop(timeToLive) ran.
            if (lifeTime + deathTagTimeStamp <= Time.time)
            {
                isDead = true;
                // Only emission stops; live particles may still be visible when the object is
                // destroyed.
                particleSystem.enableEmission = false;
            }
        }
        else if (autoDestruct)
        {
            if (estimatedAutoDestructLifeTime < Time.time)
            {
                isDead = true;
                particleSystem.enableEmission = false;
            }
        }
        // True means still alive; a struct without autoDestruct stays alive until its system is
        // gone.
        return !isDead;
    }
    ///<summary>
    ///Kills the loop on the particle system
    ///</summary>
    public void KillLoop()
    {
        // Only the first kill request counts; later calls, of either overload, are ignored.
        if (taggedForDestruction)
            return;

        if (particleSystem == null)
            return;

        taggedForDestruction = true;

        particleSystem.loop = false;

        particleSystem.emissionRate = 0;

        // The end time is reestimated from now, since the loop only now stops.
        estimatedAutoDestructLifeTime = Time.time + particleSystem.duration + particleSystem.startLifetime + particleSystem.startDelay;

        autoDestruct = true;
    }
    ///<summary>
    ///Kills the loop on the particle system
    ///</summary>
    ///<param name="timeToLive">Time to die. (Will auto kill the particle)</param>
    public void KillLoop(float timeToLive)
    {
        if (taggedForDestruction)
            return;

        if (particleSystem == null)
            return;

        taggedForDestruction = true;

        lifeTime = timeToLive;
        deathTagTimeStamp = Time.time;

        autoDestruct = true;
        forceTimeToLive = true;
    }
}

public class clAutoDestructParticleSystem : MonoBehaviour 
{
	public bool autoDestruct = true;
    public bool overrideLayer;
    public string sortingLayerName = string.Empty;
    /// <summary>
    /// particles is an array of structs, so index access is needed to change each one in place.
    /// </summary>
    public clParticleData[] particles;
    private void Awake()
    {
        for (int i = 0; i < particles.Length; i++)
        {
            particles[i].Init();
            // An entry without a particle system is left disabled by Init and gets no layer.
            if (overrideLayer && particles[i].particleSystem != null) particles[i].particleSystem.GetComponent<Renderer>().sortingLayerName = sortingLayerName;
        }
    }
    // The code that causes the particle system to be destroyed.  
    ///<summary>
    ///Process the particle system.
    ///</summary>
    void LateUpdate()
	{
        bool lAllDead = true;
        // lAllDead stays true only if every entry reports dead; an empty array destroys the object on
        // its first LateUpdate.
        for (int i = 0; i < particles.Length; i++)
        {
            if (particles[i].Process() == true) lAllDead = false;
        }

        if (autoDestruct == true && lAllDead == true)
            Destroy(this.gameObject);
    }
    ///<summary>
    ///Kills the loop on the particle system
    ///</summary>
    public void KillLoop()
    {
        for (int i = 0; i < particles.Length; i++)
        {
            particles[i].KillLoop();
        }
    }
    ///<summary>
    ///Kills the loop on the particle system
    ///</summary>
    ///<param name="timeToLive">Time to die. (Will auto kill the particle)</param>
    public void KillLoop(float timeToLive)
    {
        for (int i = 0; i < particles.Length; i++)
        {
            particles[i].KillLoop(timeToLive);
        }
    }
}
