/*
 * Models one feedback label for a match event. Its text is localized when it is a key, its color
 * follows the positive flag, and it steps through timed phases driven by update. Each update adds
 * elapsed time to the current phase. Once the phase's length is passed, nextAnimation moves on in
 * the order IN_TRANSITION, IDLE_ANIMATION, OUT_TRANSITION, WAIT_ANIMATION. After the wait phase,
 * release marks the model finished and asks its Match to remove it.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ActionFeedbackModel {
        [NonSerialized]
        public static String IN_TRANSITION = "IN_TRANSITION";

        [NonSerialized]
        public static String OUT_TRANSITION = "OUT_TRANSITION";

        [NonSerialized]
        public static String IDLE_ANIMATION = "IDLE_ANIMATION";

        [NonSerialized]
        public static String WAIT_ANIMATION = "WAIT_ANIMATION";

        [NonSerialized]
        private static UnityScript.Lang.Array ANIMATION_TIMES = new int[] { 20, 8, 12, 10 };

        [NonSerialized]
        private static UnityScript.Lang.Array ANIMATION_TIMES_NEGATIVE = new int[] { 10, 0, 50 };

        [NonSerialized]
        private static UnityScript.Lang.Array ANIMATION_TIMES_EXP = new int[] { 40, 40, 40, 40 };

        /// <summary>
        /// This index order, not the order the constants are declared in, fixes the sequence: 0
        /// enters, 1 idles, 2 leaves, 3 waits.
        /// </summary>
        [NonSerialized]
        private static UnityScript.Lang.Array ANIMATION_NAMES = new String[] { IN_TRANSITION, IDLE_ANIMATION, OUT_TRANSITION, WAIT_ANIMATION };

        [NonSerialized]
        private static UnityEngine.Color POSITIVE_COLOR = new UnityEngine.Color(0.039215688f, 0.78431374f, 0.30588236f, 1.0f);

        [NonSerialized]
        private static UnityEngine.Color NEGATIVE_COLOR = new UnityEngine.Color(0.827451f, 0.09803922f, 0.3254902f, 1.0f);

        private String m_text;

        private String m_sourceString;

        private bool m_positive;

        private String m_animationName;

        private double m_animationPercentage;

        private double m_animationTime;

        private double m_maxAnimationTime;

        private bool m_finished;

        private Match m_match;

        private Player m_player;

        private bool m_isScoreFeedback;

        private int m_stackIndex;

        private double m_stackOffsetPercentage;

        private bool m_isClearText;

        private bool m_isExp;

        /// <summary>
        /// Score and clear flags come from a substring search on the untranslated text, so they
        /// follow the key: a key containing "POINT" marks score feedback whatever its translation
        /// says.
        /// </summary>
        public ActionFeedbackModel(String p_text, bool p_positive, Match p_match, Player p_player) {
                this.m_isExp = false;
                this.setAnimationByIndex(0);
                this.m_sourceString = p_text;
                this.m_text = (!Localization.isKey(p_text) ? p_text : Localization.getString(p_text));
                this.m_positive = p_positive;
                this.m_finished = false;
                this.m_match = p_match;
                this.m_player = p_player;
                this.m_isScoreFeedback = p_text.IndexOf("DUNK") != -1 || p_text.IndexOf("POINT") != -1;
                this.m_stackIndex = 0;
                this.m_stackOffsetPercentage = 0;
                this.m_isClearText = p_text.IndexOf("CLEAR") != -1;
        }

        /// <summary>
        /// The chained constructor already set phase 0 with m_isExp false, so phase 0 is set again
        /// here to take its length from the experience table (40 instead of 20).
        /// </summary>
        public ActionFeedbackModel(String p_text, bool p_positive, Match p_match, Player p_player, bool p_isExp) : this(p_text, p_positive, p_match, p_player) {
                this.m_isExp = p_isExp;
                this.setAnimationByIndex(0);
        }

        /// <summary>
        /// A phase ends only when time strictly exceeds its length, and the overshoot is dropped.
        /// Example: length 20, time 18, step 5 gives 23, so the next phase starts at 0, not 3.
        /// After the final phase releases, the percentage keeps its last value, which is above 1.
        /// </summary>
        public virtual void update(double p_time) {
                this.m_animationTime += p_time;
                this.m_animationPercentage = this.m_animationTime / this.m_maxAnimationTime;
                if (this.m_animationTime > this.m_maxAnimationTime) {
                        this.nextAnimation();
                }
        }

        /// <summary>
        /// p_index must be 0 to 3; it picks the name and, from the table matching m_isExp, the
        /// length.
        /// </summary>
        private void setAnimationByIndex(int p_index) {
                this.m_animationTime = 0;
                this.m_animationName = (string)ANIMATION_NAMES[p_index];
                this.m_animationPercentage = 0;
                this.m_maxAnimationTime = Boo.Lang.Runtime.RuntimeServices.UnboxDouble((!this.m_isExp ? ANIMATION_TIMES[p_index] : ANIMATION_TIMES_EXP[p_index]));
        }

        /// <summary>
        /// Advances one phase; the wait phase, or any name outside the four constants, ends the
        /// feedback through release.
        /// </summary>
        public virtual void nextAnimation() {
                if (this.m_animationName == IN_TRANSITION) {
                        this.setAnimationByIndex(1);
                        return;
                }
                if (this.m_animationName == IDLE_ANIMATION) {
                        this.setAnimationByIndex(2);
                        return;
                }
                if (this.m_animationName == WAIT_ANIMATION) {
                        this.release();
                        return;
                }
                if (this.m_animationName == OUT_TRANSITION) {
                        this.setAnimationByIndex(3);
                        return;
                }
                this.release();
        }

        public virtual void release() {
                this.m_finished = true;
                this.m_match.removeFeedback(this);
        }

        public virtual int stackIndex {
                get {
                        return this.m_stackIndex;
                }
                set {
                        this.m_stackIndex = value;
                }
        }

        public virtual double animationPercentage {
                get {
                        return this.m_animationPercentage;
                }
        }

        public virtual string animationName {
                get {
                        return this.m_animationName;
                }
        }

        public virtual UnityEngine.Color color {
                get {
                        return (!this.m_positive ? NEGATIVE_COLOR : POSITIVE_COLOR);
                }
        }

        public virtual string text {
                get {
                        return this.m_text;
                }
        }

        public virtual string sourceString {
                get {
                        return this.m_sourceString;
                }
        }

        public virtual bool finished {
                get {
                        return this.m_finished;
                }
        }

        public virtual bool isScoreFeedback {
                get {
                        return this.m_isScoreFeedback;
                }
        }

        public virtual double stackOffsetPercentage {
                get {
                        return this.m_stackOffsetPercentage;
                }
        }

        public virtual bool isPositive {
                get {
                        return this.m_positive;
                }
        }

        public virtual Player player {
                get {
                        return this.m_player;
                }
        }

        public virtual Match match {
                get {
                        return this.m_match;
                }
        }

        public virtual bool isExp {
                get {
                        return this.m_isExp;
                }
        }

}
