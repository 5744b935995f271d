/*
 * Holds the two players' points for a match to MaxScore and formats them as rich text for score
 * labels. Both property setters raise OnScoreChange with the whole object, even when the value is
 * unchanged; writing the public backing fields directly skips the event.
 */
using System;
using UnityEngine;

namespace Assets._Scripts.Game.Code
{
    [Serializable]
    public class Score
    {
        private const short MaxScore = 5;
        public short _firstPlayer;
        public short _secondPlayer;

        public short FirstPlayer
        {
            get { return _firstPlayer; }
            set
            {
                _firstPlayer = value;
                if (OnScoreChange != null) OnScoreChange(this);
            }
        }

        public short SecondPlayer
        {
            get { return _secondPlayer; }
            set
            {
                _secondPlayer = value;
                if (OnScoreChange != null) OnScoreChange(this);
            }
        }

        public bool IsWin
        {
            // Either side reaching 5 wins, so 5 : 3 and 2 : 5 both count.
            get { return FirstPlayer >= MaxScore || SecondPlayer >= MaxScore; }
        }

        public override string ToString()
        {
            return FirstPlayer + " : " + SecondPlayer;
        }

        public enum Parameters
        {
            Single, Multiple
        }
        public string ToString(Parameters parameters)
        {
            switch (parameters)
            {
                case Parameters.Single:
                    // Single colours the whole line from the first player's side: 3 : 3 and 3 : 2
                    // are green, 2 : 3 is red.
                    return FirstPlayer >= SecondPlayer
                        ? string.Format("<color=green>{0}</color>", ToString())
                        : string.Format("<color=red>{0}</color>", ToString());
                case Parameters.Multiple:
                    // Multiple colours each number separately, first green and second blue,
                    // whoever leads.
                    return string.Format("<color=green>{0}</color> : <color=blue>{1}</color>", FirstPlayer, SecondPlayer);
            }
            return ToString();
        }

        public event Action<Score> OnScoreChange;

    }
}
