/*
 * Parking piece that keeps only one of its two parking spots, chosen at random in Build, and tells
 * the main menu view model which side remains.
 */
using UnityEngine;

namespace LantaNix
{
    public class ParkingRoadItem : GroundItem
    {
        [SerializeField]
        private Transform leftParking;
        [SerializeField]
        private Transform rightParking;
        MyPlayerProvider PlayerProvider;
        public override void Build(GroundItem pre)
        {
            base.Build(pre);
            PlayerProvider = MyPlayerProvider.Instance;
            if (Utils.Random01() < 0.5f)
            {
                leftParking.gameObject.SetActive(false);
                MainMenuViewModel.Instance.RightParking = true;
            }
            else
            {
                rightParking.gameObject.SetActive(false);
                MainMenuViewModel.Instance.RightParking = false;
            }
        }

        /// <summary>
        /// The empty override stops the base Goal check.
        /// </summary>
        protected override void OnTriggerEnter(Collider other)
        {
        }
    }
}
