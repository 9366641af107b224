/*
 * Singleton that opens a minigame by enabling its GameObject before activating its location, and
 * closes it in the reverse order: location off first, then GameObject hidden.
 */
using UnityEngine;

namespace EscapeEngine.Minigame {
    public class MinigamesManager: MonoSingleton< MinigamesManager> {
	    public void Start() {
	    }

	    public void OpenMinigame(Minigame minigame) {
            minigame.gameObject.SetActive(true);
            minigame.ActivateLocation();
	    }

        public void CloseMinigame(Minigame minigame) {
            minigame.DeactivateLocation();
            minigame.gameObject.SetActive(false);
        }
	}  
}
