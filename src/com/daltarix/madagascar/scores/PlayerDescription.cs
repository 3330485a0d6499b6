/*
 * Plain data for one player: avatar address, score and identifier.
 */
using UnityEngine;
namespace com.daltarix.madagascar.scores
{
    public class PlayerDescription
    {
        public string avatarUrl;
        public int scorePoints;
        public string id;
    }


    
}
