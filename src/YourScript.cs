using UnityEngine;
using Elvavel;

/// <summary>
/// Shows the minimal pattern: derive from ELVAVEL_ScriptCallback and override only the hooks you need.
/// </summary>
public class YourScript : ELVAVEL_ScriptCallback
{
    public override void OnCreated()
    {
        Debug.Log("I got created, yay!");
    }

    public override void OnDeath(Elvavel.Actor killingActor)
    {
        // killingActor is dereferenced, so this throws if the death comes with no killer.
        Debug.Log("I got killed by " + killingActor.Name + ", boo!");
    }
}
