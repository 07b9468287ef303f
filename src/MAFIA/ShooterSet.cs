/*
 * Pair a shooter or car component with its avatar GameObject.
 */
using UnityEngine;

namespace MAFIA {
   public class ShooterSet {
      public ShooterBase shooter;
      public GameObject avatar;
   }

   public class CarSet {
      public MafiaCar mafiaCar;
      public GameObject avatarCar;
   }

}
