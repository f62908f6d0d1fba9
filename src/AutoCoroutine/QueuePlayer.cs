/*
 * Plays SmoothPlayer instances in sequence, as a component added to a holder object. The New
 * methods add the component, clear autoStart on each player and queue them. Unity then runs the
 * Start coroutine, which waits delayStart seconds. In EndToNext mode each player gets
 * OnPlayTargetFinish as its callback, so the next one starts only when the previous one finishes.
 * In ByDelay mode players start delayEach seconds apart without waiting. The component destroys
 * itself when the queue empties or Break is called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace AutoCoroutine
{
    /// <summary>
    /// Queue smooth Player to play one by one
    /// </summary>
    public class QueuePlayer : MonoBehaviour
    {
        private float delayEach = 0.1f;
        protected Queue<SmoothPlayer> players = new Queue<SmoothPlayer>();
        private float delayStart;

        public enum QueueMode
        {
            EndToNext, ByDelay
        }

        // default mode = play = Call after finishing
        private QueueMode queueMode = QueueMode.EndToNext;


        protected System.Action onFinish, onCancel;

        private SmoothPlayer playTarget = null;

        // ------------
        // Static Calls
        // ------------
        public static QueuePlayer New(GameObject queueHolder, SmoothPlayer player, float delayStart = 0f, System.Action onFinish = null)
        {
            return New(queueHolder, new SmoothPlayer[] { player }, delayStart, onFinish);
        }

        public static QueuePlayer NewDelayMode(GameObject queueHolder, SmoothPlayer[] players,
                                                    float delayStart = 0f, float delayEach = 0.1f, System.Action onFinish = null)
        {
            var queue = New(queueHolder, players, delayStart, onFinish);
            // These fields are set after New returns but before Unity calls Start, so the
            // coroutine sees ByDelay mode.
            queue.queueMode = QueueMode.ByDelay;
            queue.delayEach = delayEach;
            return queue;
        }

        public static QueuePlayer New(GameObject queueHolder, SmoothPlayer[] players,
                                                    float delayStart = 0f, System.Action onFinish = null)
        {
            var queue = queueHolder.AddComponent<QueuePlayer>();
            // The queue takes over starting each player, so autoStart is cleared on all of them.
            System.Array.ForEach(players, (p) => p.autoStart = false);
            queue.players = new Queue<SmoothPlayer>(players);
            queue.onFinish = onFinish;
            queue.delayStart = delayStart;
            return queue;
        }

        /// <summary>
        /// 加入播放隊列，此時的第一個 SmoothPlayer.autoStart 會被設為 false，
        /// 後來的に都會被清空
        /// <para>Add Player into queue, all queuePlayer will be autoStart = false. clear all others autoStart</para>
        /// </summary>
        /// <param name="player"></param>
        public void Enqueue(SmoothPlayer player)
        {
            player.autoStart = false;
            players.Enqueue(player);
        }

        private IEnumerator Start()
        {
            // ----------
            // first wait
            // ----------
            if (delayStart > 0f)
            {
                yield return new WaitForSeconds(delayStart);
            }

            switch (this.queueMode)
            {
                case QueueMode.EndToNext:
                    // With no current target this dequeues the first player. An empty queue goes
                    // straight to onFinish and self-destruction.
                    OnPlayTargetFinish();
                    break;

                // ---------------
                // Mode = ByDelay
                // ---------------
                case QueueMode.ByDelay:
                    while (players.Count > 0)
                    {
                        // playTarget stays null in this mode, so Break does not reach players
                        // started here.
                        players.Dequeue().PlayFromQueue(null);

                        // There is no wait after the last player. With 3 players and delayEach
                        // 0.1, the last one starts at 0.2 seconds and onFinish runs at once,
                        // without waiting for any player to end.
                        if (players.Count > 0)
                        {
                            yield return new WaitForSeconds(delayEach);
                        }
                    }

                    if (onFinish != null)
                    {
                        onFinish();
                    }

                    Destroy(this);
                    break;
            }

            yield break;
        }

        private void Next()
        {
            playTarget = players.Dequeue();
            playTarget.PlayFromQueue(OnPlayTargetFinish);
        }

        private void OnPlayTargetFinish()
        {
            // Cleared first so Break does not act on a player that has already finished.
            playTarget = null;
            if (players.Count > 0)
            {
                Next();
                return;
            }
            // _____________________
            // E N D _ L I S T E N E R
            if (onFinish != null) { onFinish(); }

            Destroy(this);
        }

        /// <summary>
        /// Destroying the component also stops the Start coroutine.
        /// </summary>
        public void Break()
        {
            if (playTarget != null) playTarget.Break();
            Destroy(this);
        }
    }
}
