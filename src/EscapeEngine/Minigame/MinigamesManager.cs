using UnityEngine;

namespace EscapeEngine.Minigame {
    public class MinigamesManager: MonoSingleton< MinigamesManager> {
	    public void Start() {
	    }

	    public void OpenMinigame(Minigame minigame) {
	    }

        public void CloseMinigame(Minigame minigame) {
        }
	}  
}
