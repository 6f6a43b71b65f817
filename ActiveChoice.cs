/*
 * Holds one player's chosen action with its success data, and sorts the action name into gesture,
 * defense and offense groups by comparing it with Button constants.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ActiveChoice {

        public String name;

        public double successRate;

        public bool success;

        public Player player;

        public bool used;

        public bool isGesture;

        public bool forceSuccess;

        public int forceAction;

        /// <summary>
        /// forceAction starts at -1; every other field keeps its default until set from outside.
        /// </summary>
        public ActiveChoice() {
                this.forceAction = -1;
        }

        /// <summary>
        /// The groups overlap: DRIVE, POST and FAKE_SHOT count as both gesture and offense, and
        /// DOUBLE_UP as both gesture and defense.
        /// </summary>
        public virtual bool isGestureAction() {
                return this.name == Button.DRIVE || this.name == Button.FAST_BREAK || this.name == Button.POST || this.name == Button.ALLEYOOP || this.name == Button.KICKOUT || this.name == Button.DOUBLE_UP || this.name == Button.GIVE_AND_GO || this.name == Button.PICK || this.name == Button.FAKE_SHOT;
        }

        public virtual bool isDefense() {
                return this.name == Button.STEAL || this.name == Button.DEFEND || this.name == Button.BLOCK || this.name == Button.DOUBLE_UP || this.name == Button.CHEAT;
        }

        /// <summary>
        /// A name matching none of the listed constants, null included, makes all three checks
        /// return false.
        /// </summary>
        public virtual bool isOffense() {
                return this.name == Button.SHOOT || this.name == Button.DRIVE || this.name == Button.LAYUP || this.name == Button.PASS || this.name == Button.DUNK || this.name == Button.SHOOT_THREE || this.name == Button.FAST_BREAK || this.name == Button.POST || this.name == Button.KICKOUT || this.name == Button.ALLEYOOP || this.name == Button.FADEAWAY || this.name == Button.HOOKSHOT || this.name == Button.HAIL_MARY || this.name == Button.GIVE_AND_GO || this.name == Button.PICK || this.name == Button.ONE_HANDED_PASS || this.name == Button.FAKE_SHOT;
        }

}
