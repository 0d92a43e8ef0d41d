/*
 * Keeps the player editor's skill controls and the current player's rating fields in step, in both
 * directions. LoadPlayerSkills copies trait flags, single ratings, five group averages, the role
 * average and general data from m_CurrentPlayer into the controls. Each rating track handler
 * writes its value back to the player and refreshes its group's average box. Each group box
 * handler spreads a change of its average as one clamped delta over that group's tracks, and the
 * role-average box shifts all five groups at once. Two flags, m_AttributesSema and m_OverallSema,
 * are cleared during programmatic updates so these handlers do not feed back into each other, and
 * the remaining handlers randomize ratings or move the player to a free id.
 */
using System;
using System.Windows.Forms;




using FifaLibrary09;
using FifaControls09;



namespace CreationMaster09
{
    public partial class PlayerForm : Form
    {
        /// <summary>
        /// Needs m_CurrentPlayer to be set, since every value shown is read from it, and for the
        /// playing style it also writes to it. Besides the first display of a player,
        /// RandomizeAttributes calls it to show ratings the player has just regenerated. Both flags
        /// are true again when it returns.
        /// </summary>
        private void LoadPlayerSkills()
        {
            // Trait flags are copied one to one onto check boxes; no handler in this file reads
            // them, so their order here does not matter.
            checkFlexible.Checked = m_CurrentPlayer.m_flexibility;
            checkHighClubIdentification.Checked = m_CurrentPlayer.m_highclubidentification;
            checkHighTraining.Checked = m_CurrentPlayer.m_hightrainingworkrate;
            checkLeadership.Checked = m_CurrentPlayer.m_leadership;
            checkMediaDarling.Checked = m_CurrentPlayer.m_mediadarling;
            checkAdaptability.Checked = m_CurrentPlayer.m_adaptability;
            checkFansFavourite.Checked = m_CurrentPlayer.m_fansfavourite;
            checkAmbition.Checked = m_CurrentPlayer.m_ambition;
            checkInflexible.Checked = m_CurrentPlayer.m_inflexible;
            checkLowClubIdentification.Checked = m_CurrentPlayer.m_lowclubidentification;
            checkLowTraining.Checked = m_CurrentPlayer.m_lowtrainingworkrate;
            checkLowconcentration.Checked = m_CurrentPlayer.m_lowconcentration;
            checkScandalProne.Checked = m_CurrentPlayer.m_scandalprone;
            checkInjuryProne.Checked = m_CurrentPlayer.m_injuryprone;
            checkRushesoutofgoal.Checked = m_CurrentPlayer.m_rushesoutofgoals;
            checkStaysongoalline.Checked = m_CurrentPlayer.m_staysongoalline;
            checkPuncher.Checked = m_CurrentPlayer.m_puncher;
            checkPushesupforcorners.Checked = m_CurrentPlayer.m_pushesforcorners;
            checkSelfish.Checked = m_CurrentPlayer.m_selfish;
            checkLongshottaker.Checked = m_CurrentPlayer.m_longshottaker;
            checkDiver.Checked = m_CurrentPlayer.m_diver;
            checkHoldsup.Checked = m_CurrentPlayer.m_holdsup;
            checkEarlycrosser.Checked = m_CurrentPlayer.m_earlycrosser;
            checkLatecrosser.Checked = m_CurrentPlayer.m_latecrosser;
            checkPlaymaker.Checked = m_CurrentPlayer.m_playmaker;
            checkOnetimepasser.Checked = m_CurrentPlayer.m_onetimepasser;
            checkLongthrows.Checked = m_CurrentPlayer.m_longthrows;
            checkTechnicaldribbler.Checked = m_CurrentPlayer.m_technicaldribbler;
            checkComesforcrosses.Checked = m_CurrentPlayer.m_comesforcrosses;
            checkDivesintotackles.Checked = m_CurrentPlayer.m_divesintotackles;

            // Cleared before any track is touched, so each track handler only stores its value on
            // the player and relabels, without recomputing a group mean from a half-loaded set of
            // ratings, and the group boxes set further down skip spreading deltas back over the
            // tracks. The averages are then set once, from fully loaded values.
            m_AttributesSema = false;
            // Atributes
            trackAcceleration.Value = m_CurrentPlayer.m_acceleration;
            // Track values come straight from the player's fields; a TrackBar raises ValueChanged
            // only when its value really changes, so a rating equal to the one already shown does
            // not run its handler.
            trackAggression.Value = m_CurrentPlayer.m_aggression;
            trackBallControl.Value = m_CurrentPlayer.m_ballcontrol;
            trackCrossing.Value = m_CurrentPlayer.m_crossing;
            trackDiving.Value = m_CurrentPlayer.m_gkdiving;
            trackDribbling.Value = m_CurrentPlayer.m_dribbling;
            trackFinishing.Value = m_CurrentPlayer.m_finishing;
            trackFreeKick.Value = m_CurrentPlayer.m_freekicks;
            trackHandling.Value = m_CurrentPlayer.m_handling;
            trackHeading.Value = m_CurrentPlayer.m_heading;
            trackLongPassing.Value = m_CurrentPlayer.m_longpassing;
            trackLongShot.Value = m_CurrentPlayer.m_longshotaccuracy;
            trackMarking.Value = m_CurrentPlayer.m_marking;
            trackPlayerComposure.Value = m_CurrentPlayer.m_playercomposure;
            trackPlayerPositioning.Value = m_CurrentPlayer.m_positioning;
            trackPositioning.Value = m_CurrentPlayer.m_gkpositioning;
            trackPotential.Value = m_CurrentPlayer.m_potential;
            trackReactions.Value = m_CurrentPlayer.m_reactions;
            trackTactical.Value = m_CurrentPlayer.m_tacticalawareness;
            trackStrength.Value = m_CurrentPlayer.m_strength;
            trackReflexes.Value = m_CurrentPlayer.m_reflexes;
            trackShortPassing.Value = m_CurrentPlayer.m_shortpassing;
            trackShotPower.Value = m_CurrentPlayer.m_shotpower;
            trackSprintSpeed.Value = m_CurrentPlayer.m_sprintspeed;
            trackStamina.Value = m_CurrentPlayer.m_stamina;
            trackTackling.Value = m_CurrentPlayer.m_tackling;
            // The overall rating is loaded like the others but belongs to no group, and its
            // handler never looks at m_AttributesSema.
            trackOverallrating.Value = m_CurrentPlayer.m_overallrating;

            // Each group box shows the mean the player computes for one PlayerFunctions group;
            // with the flag cleared, the boxes' handlers return without moving any track.
            numericGoalkeeperSkills.Value = m_CurrentPlayer.ComputeMeanAttributes(PlayerFunctions.Goalkeeper);
            numericDefensiveSkills.Value = m_CurrentPlayer.ComputeMeanAttributes(PlayerFunctions.Defender);
            numericMidfielderSkills.Value = m_CurrentPlayer.ComputeMeanAttributes(PlayerFunctions.Midfielder);
            numericAttackingSkills.Value = m_CurrentPlayer.ComputeMeanAttributes(PlayerFunctions.Striker);
            numericPhysicalSkills.Value = m_CurrentPlayer.ComputeMeanAttributes(PlayerFunctions.Physical);
            // Set back only once ratings and averages agree, so from here on user edits propagate
            // in both directions.
            m_AttributesSema = true;

            // Random attributes
            m_OverallSema = false;
            // With m_OverallSema cleared the role-average handler skips shifting the groups, but
            // its last statement still runs whenever this value changes, so the overall rating
            // track follows the role average and replaces the value loaded above. Example: stored
            // overall 70, role average 68 and a box that held 65 leave the overall at 68; if the
            // box already held 68, no event fires and 70 stays.
            numericRandomize.Value = m_CurrentPlayer.GetAverageRoleAttribute();

            // Generic data
            numericRetirementAge.Value = m_CurrentPlayer.m_retirementage;
            numericCelebration.Value = m_CurrentPlayer.m_celebration;
            numericLearningSpeed.Value = m_CurrentPlayer.m_learningspeed;
            // Values above 12 are lowered on the player object itself, not just for display, so
            // the selected index below never exceeds 12 and the player keeps the capped value
            // afterwards.
            if (m_CurrentPlayer.m_playingstyle > 12)
            {
                m_CurrentPlayer.m_playingstyle = 12;
            }
            domainPlayingStyle.SelectedIndex = m_CurrentPlayer.m_playingstyle;
            // These three codes are stored one-based while list indexes start at 0, hence the
            // subtraction; a stored 3 selects index 2.
            domainInternationalReputation.SelectedIndex = m_CurrentPlayer.m_internationalreputation - 1;
            domainDevelopmentType.SelectedIndex = m_CurrentPlayer.m_developmenttypecode - 1;
            domainDevelopmentStyle.SelectedIndex = m_CurrentPlayer.m_developmentstylecode - 1;
            // Re-armed last, so only later user edits of the role-average box shift the five
            // groups.
            m_OverallSema = true;
        }

        #region Methods

        /// <summary>
        /// level runs from 0 to 6, one value per random button below. The player is regenerated
        /// only after the user confirms, and every control is then reloaded from the player, which
        /// rewrites the group and role averages from the new ratings with both flags cleared
        /// instead of spreading the old averages over them.
        /// </summary>
        private void RandomizeAttributes(int level)
        {
            DialogResult result = FifaEnvironment.UserMessages.ShowMessage(MessageIds.ChangeOveralls);
            // Any other answer, such as Yes or OK, goes on to randomize.
            if (result == DialogResult.No || result == DialogResult.Cancel)
            {
                return;
            }
            // Only the player object changes here; the controls still show the old ratings until
            // the reload on the next line.
            m_CurrentPlayer.RandomizeAttributes(level);
            LoadPlayerSkills();
        }

        #endregion

        #region Events
        /// <summary>
        /// The seven random buttons differ only in the level they pass, from 0 for this button up
        /// to 6 for the superstar button.
        /// </summary>
        private void buttonRandomPoor_Click(object sender, EventArgs e)
        {
            this.RandomizeAttributes(0);
        }

        private void buttonRandomBelowAvg_Click(object sender, EventArgs e)
        {
            this.RandomizeAttributes(1);
        }

        private void buttonRandomAverage_Click(object sender, EventArgs e)
        {
            this.RandomizeAttributes(2);
        }

        private void buttonRandomAboveAvg_Click(object sender, EventArgs e)
        {
            this.RandomizeAttributes(3);
        }

        private void buttonRandomGood_Click(object sender, EventArgs e)
        {
            this.RandomizeAttributes(4);
        }

        private void buttonRandomVeryGood_Click(object sender, EventArgs e)
        {
            this.RandomizeAttributes(5);
        }

        private void buttonRandomSuperstar_Click(object sender, EventArgs e)
        {
            this.RandomizeAttributes(6);
        }


        /// <summary>
        /// Shifts every group average by the change in the player's role average. The flag is
        /// cleared for the whole shift so it is applied once from a single difference, and it is
        /// set back on both exit paths.
        /// </summary>
        private void numericRandomize_ValueChanged(object sender, EventArgs e)
        {

            if (m_OverallSema)
            {
                m_OverallSema = false;
                // newpos is what the box now holds; oldpos is still computed from the player's
                // ratings, which nothing has changed yet, so dif is the requested step.
                Int32 newpos = (Int32)numericRandomize.Value;
                Int32 oldpos = m_CurrentPlayer.GetAverageRoleAttribute();
                Int32 dif = newpos - oldpos;
                // Returning here also skips the overall rating update at the end, so a value that
                // already equals the role average leaves the overall rating as it is.
                if (dif == 0)
                {
                    m_OverallSema = true;
                    return;
                }
                // Each group average moves by the same delta as the role average, kept within 1..99.
                // Example: raising the role average from 70 to 75 gives +5, so a group at 96
                // becomes 99, not 101; lowering it by 5 puts a group at 3 on 1. Each assignment
                // fires that group's handler, which in turn shifts its ratings.
                if (numericGoalkeeperSkills.Value + dif < 100)
                {
                    numericGoalkeeperSkills.Value = Math.Max(numericGoalkeeperSkills.Value + dif, 1);
                }
                else
                {
                    numericGoalkeeperSkills.Value = 99;
                }

                if (numericDefensiveSkills.Value + dif < 100)
                {
                    numericDefensiveSkills.Value = Math.Max(numericDefensiveSkills.Value + dif, 1);
                }
                else
                {
                    numericDefensiveSkills.Value = 99;
                }

                if (numericMidfielderSkills.Value + dif < 100)
                {
                    numericMidfielderSkills.Value = Math.Max(numericMidfielderSkills.Value + dif, 1);
                }
                else
                {
                    numericMidfielderSkills.Value = 99;
                }

                if (numericAttackingSkills.Value + dif < 100)
                {
                    numericAttackingSkills.Value = Math.Max(numericAttackingSkills.Value + dif, 1);
                }
                else
                {
                    numericAttackingSkills.Value = 99;
                }

                if (numericPhysicalSkills.Value + dif < 100)
                {
                    numericPhysicalSkills.Value = Math.Max(numericPhysicalSkills.Value + dif, 1);
                }
                else
                {
                    numericPhysicalSkills.Value = 99;
                }
                m_OverallSema = true;
            }
            // Runs whether or not the flag was set, so both user edits and the assignment made
            // while loading copy this box into the overall rating track, whose handler stores it
            // on the player.
            trackOverallrating.Value = (Int32)numericRandomize.Value;
        }


        /// <summary>
        /// Spreads a change of the goalkeeper average as the same delta over the four goalkeeping
        /// tracks.
        /// </summary>
        private void numericGoalkeeperSkills_ValueChanged(object sender, EventArgs e)
        {

            // Does work only for user edits and for the role-average shift; track handlers and
            // LoadPlayerSkills set this box with the flag cleared, which makes this handler do
            // nothing.
            if (m_AttributesSema)
            {
                m_AttributesSema = false;
                Int32 newvalue = (Int32)numericGoalkeeperSkills.Value;
                // No track has moved yet, so oldvalue is the mean before the edit. Example: a mean
                // of 60 typed up to 65 gives difval 5, and each of the four tracks rises by 5.
                Int32 oldvalue = m_CurrentPlayer.ComputeMeanAttributes(PlayerFunctions.Goalkeeper);
                Int32 difval = newvalue - oldvalue;

                Int32 tmpval = trackPositioning.Value + difval;
                // Clamps to 1..99: 97 + 5 gives 99 and 3 - 5 gives 1. After clamping, the
                // recomputed mean can differ from the typed value, and the box keeps the typed
                // number.
                tmpval = tmpval < 1 ? 1 : tmpval > 99 ? 99 : tmpval;
                // With the flag cleared, the track handler stores the rating and relabels but does
                // not write a recomputed mean back into this box.
                trackPositioning.Value = tmpval;

                tmpval = trackDiving.Value + difval;
                tmpval = tmpval < 1 ? 1 : tmpval > 99 ? 99 : tmpval;
                trackDiving.Value = tmpval;

                tmpval = trackHandling.Value + difval;
                tmpval = tmpval < 1 ? 1 : tmpval > 99 ? 99 : tmpval;
                trackHandling.Value = tmpval;

                tmpval = trackReflexes.Value + difval;
                tmpval = tmpval < 1 ? 1 : tmpval > 99 ? 99 : tmpval;
                trackReflexes.Value = tmpval;
                // Set back only after all four tracks, so each one moves by the single difference
                // computed above.
                m_AttributesSema = true;
            }
        }

        /// <summary>
        /// Same pattern for the defender group: heading, aggression, tackling and marking move by
        /// one clamped delta.
        /// </summary>
        private void numericDefensiveSkills_ValueChanged(object sender, EventArgs e)
        {
            if (m_AttributesSema)
            {
                m_AttributesSema = false;

                // Defender
                Int32 newvalue = (Int32)numericDefensiveSkills.Value;
                Int32 oldvalue = m_CurrentPlayer.ComputeMeanAttributes(PlayerFunctions.Defender);
                Int32 difval = newvalue - oldvalue;

                Int32 tmpval = trackHeading.Value + difval;
                tmpval = tmpval < 1 ? 1 : tmpval > 99 ? 99 : tmpval;
                trackHeading.Value = tmpval;

                tmpval = trackAggression.Value + difval;
                tmpval = tmpval < 1 ? 1 : tmpval > 99 ? 99 : tmpval;
                trackAggression.Value = tmpval;

                tmpval = trackTackling.Value + difval;
                tmpval = tmpval < 1 ? 1 : tmpval > 99 ? 99 : tmpval;
                trackTackling.Value = tmpval;

                tmpval = trackMarking.Value + difval;
                tmpval = tmpval < 1 ? 1 : tmpval > 99 ? 99 : tmpval;
                trackMarking.Value = tmpval;
                m_AttributesSema = true;
            }

        }

        /// <summary>
        /// Same pattern for the midfielder group: short passing, long passing, crossing and ball
        /// control.
        /// </summary>
        private void numericMidfielderSkills_ValueChanged(object sender, EventArgs e)
        {
            if (m_AttributesSema)
            {
                m_AttributesSema = false;

                Int32 newvalue = (Int32)numericMidfielderSkills.Value;
                Int32 oldvalue = m_CurrentPlayer.ComputeMeanAttributes(PlayerFunctions.Midfielder);
                Int32 difval = newvalue - oldvalue;

                // Midfielder
                Int32 tmpval = trackShortPassing.Value + difval;
                tmpval = tmpval < 1 ? 1 : tmpval > 99 ? 99 : tmpval;
                trackShortPassing.Value = tmpval;

                tmpval = trackLongPassing.Value + difval;
                tmpval = tmpval < 1 ? 1 : tmpval > 99 ? 99 : tmpval;
                trackLongPassing.Value = tmpval;

                tmpval = trackCrossing.Value + difval;
                tmpval = tmpval < 1 ? 1 : tmpval > 99 ? 99 : tmpval;
                trackCrossing.Value = tmpval;

                tmpval = trackBallControl.Value + difval;
                tmpval = tmpval < 1 ? 1 : tmpval > 99 ? 99 : tmpval;
                trackBallControl.Value = tmpval;
                m_AttributesSema = true;
            }

        }

        /// <summary>
        /// Same pattern for the attacking group, here over five tracks: finishing, shot power, long
        /// shot, free kick and dribbling.
        /// </summary>
        private void numericAttackingSkills_ValueChanged(object sender, EventArgs e)
        {
            if (m_AttributesSema)
            {
                m_AttributesSema = false;

                Int32 newvalue = (Int32)numericAttackingSkills.Value;
                Int32 oldvalue = m_CurrentPlayer.ComputeMeanAttributes(PlayerFunctions.Striker);
                Int32 difval = newvalue - oldvalue;

                // Atacking
                Int32 tmpval = trackFinishing.Value + difval;
                tmpval = tmpval < 1 ? 1 : tmpval > 99 ? 99 : tmpval;
                trackFinishing.Value = tmpval;

                tmpval = trackShotPower.Value + difval;
                tmpval = tmpval < 1 ? 1 : tmpval > 99 ? 99 : tmpval;
                trackShotPower.Value = tmpval;

                tmpval = trackLongShot.Value + difval;
                tmpval = tmpval < 1 ? 1 : tmpval > 99 ? 99 : tmpval;
                trackLongShot.Value = tmpval;

                tmpval = trackFreeKick.Value + difval;
                tmpval = tmpval < 1 ? 1 : tmpval > 99 ? 99 : tmpval;
                trackFreeKick.Value = tmpval;

                tmpval = trackDribbling.Value + difval;
                tmpval = tmpval < 1 ? 1 : tmpval > 99 ? 99 : tmpval;
                trackDribbling.Value = tmpval;
                m_AttributesSema = true;
            }
        }

        /// <summary>
        /// Spreads a change of the physical average as one delta over the nine ratings below,
        /// clamped as in the goalkeeper handler.
        /// </summary>
        private void numericPhysicalSkills_ValueChanged(object sender, EventArgs e)
        {
            // The nine tracks include potential, tactical awareness, composure and positioning;
            // their own handlers likewise refresh the physical average.
            if (m_AttributesSema)
            {
                m_AttributesSema = false;
                Int32 newvalue = (Int32)numericPhysicalSkills.Value;
                Int32 oldvalue = m_CurrentPlayer.ComputeMeanAttributes(PlayerFunctions.Physical);
                Int32 difval = newvalue - oldvalue;

                // Physical
                Int32 tmpval = trackAcceleration.Value + difval;
                tmpval = tmpval < 1 ? 1 : tmpval > 99 ? 99 : tmpval;
                trackAcceleration.Value = tmpval;

                tmpval = trackSprintSpeed.Value + difval;
                tmpval = tmpval < 1 ? 1 : tmpval > 99 ? 99 : tmpval;
                trackSprintSpeed.Value = tmpval;

                tmpval = trackStamina.Value + difval;
                tmpval = tmpval < 1 ? 1 : tmpval > 99 ? 99 : tmpval;
                trackStamina.Value = tmpval;

                tmpval = trackStrength.Value + difval;
                tmpval = tmpval < 1 ? 1 : tmpval > 99 ? 99 : tmpval;
                trackStrength.Value = tmpval;

                tmpval = trackReactions.Value + difval;
                tmpval = tmpval < 1 ? 1 : tmpval > 99 ? 99 : tmpval;
                trackReactions.Value = tmpval;

                tmpval = trackTactical.Value + difval;
                tmpval = tmpval < 1 ? 1 : tmpval > 99 ? 99 : tmpval;
                trackTactical.Value = tmpval;

                tmpval = trackPotential.Value + difval;
                tmpval = tmpval < 1 ? 1 : tmpval > 99 ? 99 : tmpval;
                trackPotential.Value = tmpval;

                tmpval = trackPlayerComposure.Value + difval;
                tmpval = tmpval < 1 ? 1 : tmpval > 99 ? 99 : tmpval;
                trackPlayerComposure.Value = tmpval;

                tmpval = trackPlayerPositioning.Value + difval;
                tmpval = tmpval < 1 ? 1 : tmpval > 99 ? 99 : tmpval;
                trackPlayerPositioning.Value = tmpval;

                m_AttributesSema = true;
            }
        }

        /// <summary>
        /// Pattern shared by every rating track handler below: store the value on the player,
        /// refresh the label, then recompute the group mean into its box.
        /// </summary>
        private void trackReflexes_ValueChanged(object sender, EventArgs e)
        {
            m_CurrentPlayer.m_reflexes = trackReflexes.Value;
            // Keeps the label text up to its first space and appends the new number, so "Reflexes
            // 45" becomes "Reflexes 80"; the label must already contain a space, since IndexOf
            // returning -1 makes Substring throw.
            labelReflexes.Text = labelReflexes.Text.Substring(0, labelReflexes.Text.IndexOf(' '));
            labelReflexes.Text += " " + m_CurrentPlayer.m_reflexes.ToString();
            // The player field above is written even with the flag cleared, which is how loads and
            // group shifts reach the player; only the mean refresh is guarded.
            if (m_AttributesSema)
            {
                m_AttributesSema = false;
                // The flag stays cleared while the box is set, so the goalkeeper group handler
                // does not spread this mean back over the tracks.
                numericGoalkeeperSkills.Value = m_CurrentPlayer.ComputeMeanAttributes(PlayerFunctions.Goalkeeper);
                m_AttributesSema = true;
            }
        }

        private void trackHandling_ValueChanged(object sender, EventArgs e)
        {
            m_CurrentPlayer.m_handling = trackHandling.Value;
            labelHandling.Text = labelHandling.Text.Substring(0, labelHandling.Text.IndexOf(' '));
            labelHandling.Text += " " + m_CurrentPlayer.m_handling.ToString();
            if (m_AttributesSema)
            {
                m_AttributesSema = false;
                numericGoalkeeperSkills.Value = m_CurrentPlayer.ComputeMeanAttributes(PlayerFunctions.Goalkeeper);
                m_AttributesSema = true;
            }
        }

        private void trackDiving_ValueChanged(object sender, EventArgs e)
        {
            m_CurrentPlayer.m_gkdiving = trackDiving.Value;
            labelDiving.Text = labelDiving.Text.Substring(0, labelDiving.Text.IndexOf(' '));
            labelDiving.Text += " " + m_CurrentPlayer.m_gkdiving.ToString();
            if (m_AttributesSema)
            {
                m_AttributesSema = false;
                numericGoalkeeperSkills.Value = m_CurrentPlayer.ComputeMeanAttributes(PlayerFunctions.Goalkeeper);
                m_AttributesSema = true;
            }
        }

        private void trackPositioning_ValueChanged(object sender, EventArgs e)
        {
            m_CurrentPlayer.m_gkpositioning = trackPositioning.Value;
            labelPositioning.Text = labelPositioning.Text.Substring(0, labelPositioning.Text.IndexOf(' '));
            labelPositioning.Text += " " + m_CurrentPlayer.m_gkpositioning.ToString();
            if (m_AttributesSema)
            {
                m_AttributesSema = false;
                numericGoalkeeperSkills.Value = m_CurrentPlayer.ComputeMeanAttributes(PlayerFunctions.Goalkeeper);
                m_AttributesSema = true;
            }
        }


        /// <summary>
        /// Defender tracks refresh numericDefensiveSkills the same way.
        /// </summary>
        private void trackHeading_ValueChanged(object sender, EventArgs e)
        {
            m_CurrentPlayer.m_heading = trackHeading.Value;
            labelHeading.Text = labelHeading.Text.Substring(0, labelHeading.Text.IndexOf(' '));
            labelHeading.Text += " " + m_CurrentPlayer.m_heading.ToString();
            if (m_AttributesSema)
            {
                m_AttributesSema = false;
                numericDefensiveSkills.Value = m_CurrentPlayer.ComputeMeanAttributes(PlayerFunctions.Defender);
                m_AttributesSema = true;
            }
        }

        private void trackMarking_ValueChanged(object sender, EventArgs e)
        {
            m_CurrentPlayer.m_marking = trackMarking.Value;
            labelMarking.Text = labelMarking.Text.Substring(0, labelMarking.Text.IndexOf(' '));
            labelMarking.Text += " " + m_CurrentPlayer.m_marking.ToString();
            if (m_AttributesSema)
            {
                m_AttributesSema = false;
                numericDefensiveSkills.Value = m_CurrentPlayer.ComputeMeanAttributes(PlayerFunctions.Defender);
                m_AttributesSema = true;
            }
        }

        private void trackTackling_ValueChanged(object sender, EventArgs e)
        {
            m_CurrentPlayer.m_tackling = trackTackling.Value;
            labelTackling.Text = labelTackling.Text.Substring(0, labelTackling.Text.IndexOf(' '));
            labelTackling.Text += " " + m_CurrentPlayer.m_tackling.ToString();
            if (m_AttributesSema)
            {
                m_AttributesSema = false;
                numericDefensiveSkills.Value = m_CurrentPlayer.ComputeMeanAttributes(PlayerFunctions.Defender);
                m_AttributesSema = true;
            }
        }

        private void trackAggression_ValueChanged(object sender, EventArgs e)
        {
            m_CurrentPlayer.m_aggression = trackAggression.Value;
            labelAggression.Text = labelAggression.Text.Substring(0, labelAggression.Text.IndexOf(' '));
            labelAggression.Text += " " + m_CurrentPlayer.m_aggression.ToString();
            if (m_AttributesSema)
            {
                m_AttributesSema = false;
                numericDefensiveSkills.Value = m_CurrentPlayer.ComputeMeanAttributes(PlayerFunctions.Defender);
                m_AttributesSema = true;
            }
        }

        /// <summary>
        /// Midfielder tracks refresh numericMidfielderSkills the same way.
        /// </summary>
        private void trackShortPassing_ValueChanged(object sender, EventArgs e)
        {
            m_CurrentPlayer.m_shortpassing = trackShortPassing.Value;
            labelShortPassing.Text = labelShortPassing.Text.Substring(0, labelShortPassing.Text.IndexOf(' '));
            labelShortPassing.Text += " " + m_CurrentPlayer.m_shortpassing.ToString();
            if (m_AttributesSema)
            {
                m_AttributesSema = false;
                numericMidfielderSkills.Value = m_CurrentPlayer.ComputeMeanAttributes(PlayerFunctions.Midfielder);
                m_AttributesSema = true;
            }
        }

        private void trackLongPassing_ValueChanged(object sender, EventArgs e)
        {
            m_CurrentPlayer.m_longpassing = trackLongPassing.Value;
            labelLongPassing.Text = labelLongPassing.Text.Substring(0, labelLongPassing.Text.IndexOf(' '));
            labelLongPassing.Text += " " + m_CurrentPlayer.m_longpassing.ToString();
            if (m_AttributesSema)
            {
                m_AttributesSema = false;
                numericMidfielderSkills.Value = m_CurrentPlayer.ComputeMeanAttributes(PlayerFunctions.Midfielder);
                m_AttributesSema = true;
            }
        }

        private void trackCrossing_ValueChanged(object sender, EventArgs e)
        {
            m_CurrentPlayer.m_crossing = trackCrossing.Value;
            labelCrossing.Text = labelCrossing.Text.Substring(0, labelCrossing.Text.IndexOf(' '));
            labelCrossing.Text += " " + m_CurrentPlayer.m_crossing.ToString();
            if (m_AttributesSema)
            {
                m_AttributesSema = false;
                numericMidfielderSkills.Value = m_CurrentPlayer.ComputeMeanAttributes(PlayerFunctions.Midfielder);
                m_AttributesSema = true;
            }
        }

        private void trackBallControl_ValueChanged(object sender, EventArgs e)
        {
            m_CurrentPlayer.m_ballcontrol = trackBallControl.Value;
            labelBallControl.Text = labelBallControl.Text.Substring(0, labelBallControl.Text.IndexOf(' '));
            labelBallControl.Text += " " + m_CurrentPlayer.m_ballcontrol.ToString();
            if (m_AttributesSema)
            {
                m_AttributesSema = false;
                numericMidfielderSkills.Value = m_CurrentPlayer.ComputeMeanAttributes(PlayerFunctions.Midfielder);
                m_AttributesSema = true;
            }
        }

        /// <summary>
        /// Attacking tracks refresh numericAttackingSkills, using the Striker group.
        /// </summary>
        private void trackFinishing_ValueChanged(object sender, EventArgs e)
        {
            m_CurrentPlayer.m_finishing = trackFinishing.Value;
            labelFinishing.Text = labelFinishing.Text.Substring(0, labelFinishing.Text.IndexOf(' '));
            labelFinishing.Text += " " + m_CurrentPlayer.m_finishing.ToString();
            if (m_AttributesSema)
            {
                m_AttributesSema = false;
                numericAttackingSkills.Value = m_CurrentPlayer.ComputeMeanAttributes(PlayerFunctions.Striker);
                m_AttributesSema = true;
            }
        }

        private void trackShotPower_ValueChanged(object sender, EventArgs e)
        {
            m_CurrentPlayer.m_shotpower = trackShotPower.Value;
            labelShotPower.Text = labelShotPower.Text.Substring(0, labelShotPower.Text.IndexOf(' '));
            labelShotPower.Text += " " + m_CurrentPlayer.m_shotpower.ToString();
            if (m_AttributesSema)
            {
                m_AttributesSema = false;
                numericAttackingSkills.Value = m_CurrentPlayer.ComputeMeanAttributes(PlayerFunctions.Striker);
                m_AttributesSema = true;
            }
        }

        private void trackLongShot_ValueChanged(object sender, EventArgs e)
        {
            m_CurrentPlayer.m_longshotaccuracy = trackLongShot.Value;
            labelLongShot.Text = labelLongShot.Text.Substring(0, labelLongShot.Text.IndexOf(' '));
            labelLongShot.Text += " " + m_CurrentPlayer.m_longshotaccuracy.ToString();
            if (m_AttributesSema)
            {
                m_AttributesSema = false;
                numericAttackingSkills.Value = m_CurrentPlayer.ComputeMeanAttributes(PlayerFunctions.Striker);
                m_AttributesSema = true;
            }
        }

        private void trackFreeKick_ValueChanged(object sender, EventArgs e)
        {
            m_CurrentPlayer.m_freekicks = trackFreeKick.Value;
            labelFreeKick.Text = labelFreeKick.Text.Substring(0, labelFreeKick.Text.IndexOf(' '));
            labelFreeKick.Text += " " + m_CurrentPlayer.m_freekicks.ToString();
            if (m_AttributesSema)
            {
                m_AttributesSema = false;
                numericAttackingSkills.Value = m_CurrentPlayer.ComputeMeanAttributes(PlayerFunctions.Striker);
                m_AttributesSema = true;
            }
        }

        private void trackDribbling_ValueChanged(object sender, EventArgs e)
        {
            m_CurrentPlayer.m_dribbling = trackDribbling.Value;
            labelDribbling.Text = labelDribbling.Text.Substring(0, labelDribbling.Text.IndexOf(' '));
            labelDribbling.Text += " " + m_CurrentPlayer.m_dribbling.ToString();
            if (m_AttributesSema)
            {
                m_AttributesSema = false;
                numericAttackingSkills.Value = m_CurrentPlayer.ComputeMeanAttributes(PlayerFunctions.Striker);
                m_AttributesSema = true;
            }
        }

        /// <summary>
        /// Physical tracks refresh numericPhysicalSkills the same way.
        /// </summary>
        private void trackAcceleration_ValueChanged(object sender, EventArgs e)
        {
            m_CurrentPlayer.m_acceleration = trackAcceleration.Value;
            labelAcceleration.Text = labelAcceleration.Text.Substring(0, labelAcceleration.Text.IndexOf(' '));
            labelAcceleration.Text += " " + m_CurrentPlayer.m_acceleration.ToString();
            if (m_AttributesSema)
            {
                m_AttributesSema = false;
                numericPhysicalSkills.Value = m_CurrentPlayer.ComputeMeanAttributes(PlayerFunctions.Physical);
                m_AttributesSema = true;
            }
        }

        private void trackSprintSpeed_ValueChanged(object sender, EventArgs e)
        {
            m_CurrentPlayer.m_sprintspeed = trackSprintSpeed.Value;
            labelSprintSpeed.Text = labelSprintSpeed.Text.Substring(0, labelSprintSpeed.Text.IndexOf(' '));
            labelSprintSpeed.Text += " " + m_CurrentPlayer.m_sprintspeed.ToString();
            if (m_AttributesSema)
            {
                m_AttributesSema = false;
                numericPhysicalSkills.Value = m_CurrentPlayer.ComputeMeanAttributes(PlayerFunctions.Physical);
                m_AttributesSema = true;
            }
        }

        private void trackStamina_ValueChanged(object sender, EventArgs e)
        {
            m_CurrentPlayer.m_stamina = trackStamina.Value;
            labelStamina.Text = labelStamina.Text.Substring(0, labelStamina.Text.IndexOf(' '));
            labelStamina.Text += " " + m_CurrentPlayer.m_stamina.ToString();
            if (m_AttributesSema)
            {
                m_AttributesSema = false;
                numericPhysicalSkills.Value = m_CurrentPlayer.ComputeMeanAttributes(PlayerFunctions.Physical);
                m_AttributesSema = true;
            }
        }

        private void trackStrength_ValueChanged(object sender, EventArgs e)
        {
            m_CurrentPlayer.m_strength = trackStrength.Value;
            labelStrength.Text = labelStrength.Text.Substring(0, labelStrength.Text.IndexOf(' '));
            labelStrength.Text += " " + m_CurrentPlayer.m_strength.ToString();
            if (m_AttributesSema)
            {
                m_AttributesSema = false;
                numericPhysicalSkills.Value = m_CurrentPlayer.ComputeMeanAttributes(PlayerFunctions.Physical);
                m_AttributesSema = true;
            }
        }

        private void trackReactions_ValueChanged(object sender, EventArgs e)
        {
            m_CurrentPlayer.m_reactions = trackReactions.Value;
            labelReactions.Text = labelReactions.Text.Substring(0, labelReactions.Text.IndexOf(' '));
            labelReactions.Text += " " + m_CurrentPlayer.m_reactions.ToString();
            if (m_AttributesSema)
            {
                m_AttributesSema = false;
                numericPhysicalSkills.Value = m_CurrentPlayer.ComputeMeanAttributes(PlayerFunctions.Physical);
                m_AttributesSema = true;
            }
        }

        private void trackTactical_ValueChanged(object sender, EventArgs e)
        {
            m_CurrentPlayer.m_tacticalawareness = trackTactical.Value;
            labelTactical.Text = labelTactical.Text.Substring(0, labelTactical.Text.IndexOf(' '));
            labelTactical.Text += " " + m_CurrentPlayer.m_tacticalawareness.ToString();
            if (m_AttributesSema)
            {
                m_AttributesSema = false;
                numericPhysicalSkills.Value = m_CurrentPlayer.ComputeMeanAttributes(PlayerFunctions.Physical);
                m_AttributesSema = true;
            }
        }

        /// <summary>
        /// Potential counts as a physical rating here: changing it refreshes the physical average.
        /// </summary>
        private void trackPotential_ValueChanged(object sender, EventArgs e)
        {
            m_CurrentPlayer.m_potential = trackPotential.Value;
            labelPotential.Text = labelPotential.Text.Substring(0, labelPotential.Text.IndexOf(' '));
            labelPotential.Text += " " + m_CurrentPlayer.m_potential.ToString();
            if (m_AttributesSema)
            {
                m_AttributesSema = false;
                numericPhysicalSkills.Value = m_CurrentPlayer.ComputeMeanAttributes(PlayerFunctions.Physical);
                m_AttributesSema = true;
            }
        }

        private void trackPlayerComposure_ValueChanged(object sender, EventArgs e)
        {
            m_CurrentPlayer.m_playercomposure = trackPlayerComposure.Value;
            labelPlayerComposure.Text = labelPlayerComposure.Text.Substring(0, labelPlayerComposure.Text.IndexOf(' '));
            labelPlayerComposure.Text += " " + m_CurrentPlayer.m_playercomposure.ToString();
            if (m_AttributesSema)
            {
                m_AttributesSema = false;
                numericPhysicalSkills.Value = m_CurrentPlayer.ComputeMeanAttributes(PlayerFunctions.Physical);
                m_AttributesSema = true;
            }
        }

        /// <summary>
        /// The overall rating has no group box, so only the field and label change and no flag is
        /// checked; the role-average box writes here whenever its value changes.
        /// </summary>
        private void trackOverallrating_ValueChanged(object sender, EventArgs e)
        {
            m_CurrentPlayer.m_overallrating = trackOverallrating.Value;
            labelOverallrating.Text = labelOverallrating.Text.Substring(0, labelOverallrating.Text.IndexOf(' '));
            labelOverallrating.Text += " " + m_CurrentPlayer.m_overallrating.ToString();
        }



        /// <summary>
        /// Accepts a typed id only if no other player uses it; otherwise the user is told and the
        /// box goes back to the current id.
        /// </summary>
        private void numericPlayerId_ValueChanged(object sender, EventArgs e)
        {
            Int32 newId = (Int32)numericPlayerId.Value;
            // Also ends the second call raised when the else branch below puts the current id back
            // into the box.
            if (newId == m_CurrentPlayer.Id)
            {
                return;
            }
            // SearchId returning null is taken to mean the id is free.
            if (FifaEnvironment.Players.SearchId(newId) == null)
            {
                FifaEnvironment.Players.ChangeId(m_CurrentPlayer, newId);
                m_CurrentPlayer.ChangeId();
                // The asset id is kept equal to the player id, so both hold newId after this step.
                m_CurrentPlayer.m_assetid = newId;
                // Cached face and hair textures are dropped before the face view and photo are
                // reloaded for the player now under newId.
                m_CurrentPlayer.CleanFaceTexture();
                m_CurrentPlayer.CleanHairTexture();
                LoadPlayerFace();
                viewer2DPhoto.Picture = m_CurrentPlayer.GetPhoto();
            }
            else
            {
                FifaEnvironment.UserMessages.ShowMessage(MessageIds.IdNotUnique);
                // Putting the old id back raises this handler again, which returns at the equality
                // test above.
                numericPlayerId.Value = m_CurrentPlayer.Id;
            }
        }

        /// <summary>
        /// Asks the player collection for an unused id; -1 means none is left.
        /// </summary>
        private void buttonGetId_Click(object sender, EventArgs e)
        {
            Int32 newId = FifaEnvironment.Players.GetNewId();
            if (newId == -1)
            {
                FifaEnvironment.UserMessages.ShowMessage(MessageIds.FreeIdNotFound);
            }
            else
            {
                // Assigning the box raises its ValueChanged, so the change goes through the same
                // uniqueness check and update path as a typed id.
                numericPlayerId.Value = newId;
            }
        }

        #endregion
    }
}
