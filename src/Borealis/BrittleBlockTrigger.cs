/*
 * When a collider named "Player" enters this trigger and the linked BrittleCube has isBrittle set,
 * the cube's brittle count is raised once for that entry.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Borealis
{
    public class BrittleBlockTrigger : MonoBehaviour
    {
        public BrittleCube brittleCube;
        public override void OnTriggerEnter(Collider other)
        {
            if (brittleCube.isBrittle)
            {
                if(other.name == "Player")
                {
                    Debug.Log("Player is standing on brittle block.");
                    brittleCube.IncreaseBrittleCount();
                }
            }
        }
    }

}
