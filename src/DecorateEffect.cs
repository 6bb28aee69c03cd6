/*
 * Keeps a list of flights, each moving one of three serialized icons in a straight line over
 * flyTime seconds. The public methods choose the icon, and the multiplier method starts from
 * another object's position. Update advances every flight by the frame time. Once a flight's time
 * is up, Update drops it from the list and then calls its callback with the bound argument.
 */
namespace Cultivate
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Flies a coin, key or multiplier icon from one place to another, then calls back. The icon
    /// stays where it landed.
    /// </summary>
    public class DecorateEffect : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so callers see null until this component has woken.
        /// </summary>
        public static DecorateEffect Instance;

        [SerializeField]
        private GameObject coinIcon;
        [SerializeField]
        private GameObject keyIcon;
        [SerializeField]
        private GameObject multipleIcon;
        [SerializeField]
        private float flyTime = 0.5f;

        private class Flight
        {
            public GameObject icon;
            public Vector3 from;
            public Vector3 to;
            public float elapsed;
            public Action onArrive;
        }

        private readonly List<Flight> flights = new List<Flight>();

        private void Awake()
        {
            Instance = this;
        }

        public void SetCoinEffect<T>(Vector3 from, Vector3 to, Action<T> onArrive, T arg)
        {
            // The argument is captured now and passed when the icon lands.
            Fly(coinIcon, from, to, () => onArrive(arg));
        }

        public void SetKeyEffect<T>(Vector3 from, Vector3 to, Action<T> onArrive, T arg)
        {
            Fly(keyIcon, from, to, () => onArrive(arg));
        }

        public void SetMultipleEffect<T>(GameObject from, Vector3 to, Action<T> onArrive, T arg)
        {
            Fly(multipleIcon, from.transform.position, to, () => onArrive(arg));
        }

        private void Fly(GameObject icon, Vector3 from, Vector3 to, Action onArrive)
        {
            icon.transform.position = from;
            icon.SetActive(true);
            flights.Add(new Flight { icon = icon, from = from, to = to, onArrive = onArrive });
        }

        private void Update()
        {
            // Iterates over a copy so that a callback can start a new flight without breaking the
            // loop.
            foreach (Flight flight in flights.ToArray())
            {
                flight.elapsed += Time.deltaTime;
                // Lerp clamps past 1, so the last step lands exactly on the destination. At 1/30 s
                // steps and the default 0.5 s, a flight takes about 15 frames.
                flight.icon.transform.position = Vector3.Lerp(flight.from, flight.to, flight.elapsed / flyTime);
                if (flight.elapsed >= flyTime)
                {
                    // The flight is removed before its callback runs, so a callback that flies the
                    // same icon again leaves only the new flight.
                    flights.Remove(flight);
                    flight.onArrive();
                }
            }
        }
    }
}
