/*
 * Event handlers that copy each edited control's value into the matching field of m_CurrentPlayer
 * as soon as it changes. Appearance handlers also rebuild the face, hair or eye texture and redraw
 * the texture view and 3D head. They do this only when a preview box is checked and the player has
 * no specific head model. m_GenericAppearanceSema gates many appearance handlers: while it is
 * false, writing to those controls leaves the player untouched, which lets
 * buttonRandomizeAppearance_Click sync its controls and refresh once. Some controls are chained,
 * such as hair type checking a far-hair button and the two eye colour combos mirroring each other.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using FifaControls09;
using FifaLibrary09;

namespace CreationMaster09
{
    public partial class PlayerForm : Form
    {
        #region Identity

        /// <summary>
        /// Stores the first name on every text change, then hands the same player object back to
        /// pickUpControl.
        /// </summary>
        private void textFirstName_TextChanged(object sender, EventArgs e)
        {
            m_CurrentPlayer.m_firstname = textFirstName.Text;
            pickUpControl.SwitchObject(m_CurrentPlayer);
        }
		
        /// <summary>
        /// Same as the first name: stores the surname, then hands the player back to pickUpControl.
        /// </summary>
        private void textSurname_TextChanged(object sender, EventArgs e)
        {
            m_CurrentPlayer.m_surname = textSurname.Text;
            pickUpControl.SwitchObject(m_CurrentPlayer);
        }
        
        private void comboCountry_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selection is null when the combo has no selected entry, and the else branch then
            // falls back to the first country in the list.
            Country c = (Country)comboCountry.SelectedItem;
            if (c != null)
            {
                m_CurrentPlayer.m_nationality = c.Id;
                // The stored country object comes from a lookup by the id just written, not from
                // the selected item itself.
                m_CurrentPlayer.m_Country = FifaEnvironment.Countries.SearchCountry(m_CurrentPlayer.m_nationality);
            }
            else
            {
                // With no selection, the player gets the first country and its id, so
                // m_nationality and m_Country stay in step.
                m_CurrentPlayer.m_Country = (Country)FifaEnvironment.Countries[0];
                m_CurrentPlayer.m_nationality = m_CurrentPlayer.m_Country.Id;
            }
        }
        
        private void comboSideburns_SelectedIndexChanged(object sender, EventArgs e)
        {
			// SelectedIndex is -1 when the combo is cleared, and nothing is stored then. A false
			// m_GenericAppearanceSema also skips the handler while controls are being synced.
			if(m_GenericAppearanceSema && comboSideburns.SelectedIndex >=0)
			{
            	m_CurrentPlayer.m_sideburnscode = comboSideburns.SelectedIndex;
            	if(checkShow3D.Checked || checkShowTextures.Checked)
            	{
            		// A specific head model is left alone, and only the generic face is rebuilt.
            		// The face texture is cleaned first so the following texture and 3D refresh
            		// work from the new sideburns code.
            		if(!m_CurrentPlayer.HasSpecificHeadModel)
            		{
            			m_CurrentPlayer.CleanFaceTexture();
            			GetAndShowTextures();
            			ShowHead3D();
            		}
            	}
			}
        }
        
        #endregion
        
        #region Attributes
        
        private void dateBirthDate_ValueChanged(object sender, EventArgs e)
        {
            m_CurrentPlayer.m_birthdate = dateBirthDate.Value;
        }

        private void comboPreferredPosition_SelectedItemChanged(object sender, EventArgs e)
        {
            m_CurrentPlayer.m_preferredposition1 = comboPreferredPosition.SelectedIndex;
        }
        
        private void buttonRandomizeIdentity_Click(object sender, EventArgs e)
        {
            // After randomizing, each control is set from the player. Each assignment that changes
            // a control raises its own handler, which writes the same value back to the player.
            m_CurrentPlayer.RandomizeIdentity();
            numericHeight.Value = m_CurrentPlayer.m_height;
            domainBody.SelectedIndex = m_CurrentPlayer.m_bodytypecode;
            numericWeight.Value = m_CurrentPlayer.m_weight;
            domainPreferredFoot.SelectedIndex = m_CurrentPlayer.m_preferredfoot;
            domainLegs.SelectedIndex = m_CurrentPlayer.m_legs;
            domainSocks.SelectedIndex = m_CurrentPlayer.m_socks;
            domainWeakFootAbility.SelectedIndex = m_CurrentPlayer.m_weakfootability;
            domainSleeves.SelectedIndex = m_CurrentPlayer.m_jerseysleevelengthcode;
            dateBirthDate.Value = m_CurrentPlayer.m_birthdate;
            domainAccessory1.SelectedIndex = m_CurrentPlayer.m_accessoryid1;
            // Accessory colours are stored 1-based while the palette is 0-based, so stored colour
            // 3 shows c_AccPalette[2]. A stored value of 0 would give index -1.
            pictureColorAcc1.BackColor = c_AccPalette[m_CurrentPlayer.m_accessorycolor1 - 1];
            domainAccessory2.SelectedIndex = m_CurrentPlayer.m_accessoryid2;
            pictureColorAcc2.BackColor = c_AccPalette[m_CurrentPlayer.m_accessorycolor2 - 1];
        }
        
        #endregion
        
        #region Kit
        
        private void numericHeight_ValueChanged(object sender, EventArgs e)
        {
            // NumericUpDown gives a decimal, so the value is cast to int. The control's own range
            // bounds what can be stored.
            m_CurrentPlayer.m_height = (int)numericHeight.Value;
        }
        
        private void numericWeight_ValueChanged(object sender, EventArgs e)
        {
            m_CurrentPlayer.m_weight = (int)numericWeight.Value;
        }
        
        private void domainLegs_SelectedItemChanged(object sender, EventArgs e)
        {
            m_CurrentPlayer.m_legs = domainLegs.SelectedIndex;
        }
        
        private void domainBody_SelectedItemChanged(object sender, EventArgs e)
        {
            m_CurrentPlayer.m_bodytypecode = domainBody.SelectedIndex;
            // The body size field is kept equal to the body type code on each change.
            m_CurrentPlayer.m_bodysizecode_unused = m_CurrentPlayer.m_bodytypecode;
        }
        
        private void domainPreferredFoot_SelectedItemChanged(object sender, EventArgs e)
        {
            m_CurrentPlayer.m_preferredfoot = domainPreferredFoot.SelectedIndex;
        }
        
        private void domainWeakFootAbility_SelectedItemChanged(object sender, EventArgs e)
        {
            m_CurrentPlayer.m_weakfootability = domainWeakFootAbility.SelectedIndex;
        }
        
        private void domainSleeves_SelectedItemChanged(object sender, EventArgs e)
        {
            m_CurrentPlayer.m_jerseysleevelengthcode = domainSleeves.SelectedIndex;
            // The sleeve length field mirrors the sleeve length code, as the body size field does
            // for the body type.
            m_CurrentPlayer.m_sleevelength_unused = m_CurrentPlayer.m_jerseysleevelengthcode;
        }
        
        private void domainSocks_SelectedItemChanged(object sender, EventArgs e)
        {
            m_CurrentPlayer.m_socks = domainSocks.SelectedIndex;
        }

        private void textJerseyName_TextChanged(object sender, EventArgs e)
        {
            m_CurrentPlayer.m_jerseyname = textJerseyName.Text;
        }

        private void domainAccessory1_SelectedItemChanged(object sender, EventArgs e)
        {
            m_CurrentPlayer.m_accessoryid1 = domainAccessory1.SelectedIndex;
            // Accessory id 0 hides the colour swatch, and any other id shows it so the colour can
            // be picked. The same rule applies to all five accessories.
            pictureColorAcc1.Visible = (m_CurrentPlayer.m_accessoryid1 != 0);
        }
        
        private void domainAccessory2_SelectedItemChanged(object sender, EventArgs e)
        {
            m_CurrentPlayer.m_accessoryid2 = domainAccessory2.SelectedIndex;
            pictureColorAcc2.Visible = (m_CurrentPlayer.m_accessoryid2 != 0);
        }
        
        private void domainAccessory3_SelectedItemChanged(object sender, EventArgs e)
        {
            m_CurrentPlayer.m_accessoryid3 = domainAccessory3.SelectedIndex;
            pictureColorAcc3.Visible = (m_CurrentPlayer.m_accessoryid3 != 0);
        }
        
        private void domainAccessory4_SelectedItemChanged(object sender, EventArgs e)
        {
            m_CurrentPlayer.m_accessoryid4 = domainAccessory4.SelectedIndex;
            pictureColorAcc4.Visible = (m_CurrentPlayer.m_accessoryid4 != 0);
        }
        
        private void domainAccessory5_SelectedItemChanged(object sender, EventArgs e)
        {
            m_CurrentPlayer.m_accessoryid5 = domainAccessory5.SelectedIndex;
            pictureColorAcc5.Visible = (m_CurrentPlayer.m_accessoryid5 != 0);
        }
        
        private void pictureColorAcc1_Click(object sender, EventArgs e)
        {
            // The picker opens on the current colour, moved from the stored 1-based code to the
            // palette's 0-based index.
            ColorSelector cs = new ColorSelector(c_AccPalette, m_CurrentPlayer.m_accessorycolor1 - 1);
            DialogResult r = cs.ShowDialog();
            if (r == DialogResult.OK)
            {
                // Only OK stores a colour, and cancelling leaves both the code and the swatch as
                // they were. The picked index goes back to 1-based, so the first palette entry is
                // stored as 1.
                m_CurrentPlayer.m_accessorycolor1 = cs.SelectedIndex + 1;
                pictureColorAcc1.BackColor = cs.SelectedColor;
            }
            // The dialog is disposed on both outcomes, once its selection has been read.
            cs.Dispose();
        }
        
        private void pictureColorAcc2_Click(object sender, EventArgs e)
        {
            // Same as accessory 1, for the second accessory's colour.
            ColorSelector cs = new ColorSelector(c_AccPalette, m_CurrentPlayer.m_accessorycolor2 - 1);
            DialogResult r = cs.ShowDialog();
            if (r == DialogResult.OK)
            {
                m_CurrentPlayer.m_accessorycolor2 = cs.SelectedIndex + 1;
                pictureColorAcc2.BackColor = cs.SelectedColor;
            }
            cs.Dispose();
        }
        
        private void pictureColorAcc3_Click(object sender, EventArgs e)
        {
            // Same as accessory 1, for the third accessory's colour.
            ColorSelector cs = new ColorSelector(c_AccPalette, m_CurrentPlayer.m_accessorycolor3 - 1);
            DialogResult r = cs.ShowDialog();
            if (r == DialogResult.OK)
            {
                m_CurrentPlayer.m_accessorycolor3 = cs.SelectedIndex + 1;
                pictureColorAcc3.BackColor = cs.SelectedColor;
            }
            cs.Dispose();
        }
        
        private void pictureColorAcc4_Click(object sender, EventArgs e)
        {
            // Same as accessory 1, for the fourth accessory's colour.
            ColorSelector cs = new ColorSelector(c_AccPalette, m_CurrentPlayer.m_accessorycolor4 - 1);
            DialogResult r = cs.ShowDialog();
            if (r == DialogResult.OK)
            {
                m_CurrentPlayer.m_accessorycolor4 = cs.SelectedIndex + 1;
                pictureColorAcc4.BackColor = cs.SelectedColor;
            }
            cs.Dispose();
        }
        
        private void pictureColorAcc5_Click(object sender, EventArgs e)
        {
            // Same as accessory 1, for the fifth accessory's colour.
            ColorSelector cs = new ColorSelector(c_AccPalette, m_CurrentPlayer.m_accessorycolor5 - 1);
            DialogResult r = cs.ShowDialog();
            if (r == DialogResult.OK)
            {
                m_CurrentPlayer.m_accessorycolor5 = cs.SelectedIndex + 1;
                pictureColorAcc5.BackColor = cs.SelectedColor;
            }
            cs.Dispose();
        }
        
		#endregion
		
		#region Shoes
		
        private void numericShoes_ValueChanged(object sender, EventArgs e)
        {
            // The shoe colour can be edited only while the brand value is 0. Any other brand
            // disables it but keeps the stored colour code.
            numericShoesColor.Enabled = (numericShoesBrand.Value == 0);
            m_CurrentPlayer.m_shoetypecode = (int)numericShoesBrand.Value;
            // The preview is rebuilt from both the brand and colour codes, so both shoe handlers
            // redraw it.
            viewer2DShoes.Picture = Shoes.GetShoes(m_CurrentPlayer.m_shoetypecode, m_CurrentPlayer.m_shoecolorcode1);
        }
        
        private void numericShoesColor_ValueChanged(object sender, EventArgs e)
        {
            m_CurrentPlayer.m_shoecolorcode1 = (int)numericShoesColor.Value;
            viewer2DShoes.Picture = Shoes.GetShoes(m_CurrentPlayer.m_shoetypecode, m_CurrentPlayer.m_shoecolorcode1);
        }
        
        #endregion
		
		#region Personal
		
		private void comboSignFor_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Entry 0 means no team: the team reference is cleared and the id is set to 0.
			if(comboSignFor.SelectedIndex == 0)
			{
				m_CurrentPlayer.m_WouldSignTeam = null;
				m_CurrentPlayer.m_wouldsignfor = 0;
			}
			else
			{
				// If SelectedItem is null here, only the team reference is cleared and
				// m_wouldsignfor keeps its earlier value.
				m_CurrentPlayer.m_WouldSignTeam = (Team)comboSignFor.SelectedItem;
				if(m_CurrentPlayer.m_WouldSignTeam != null)
				{
			    	m_CurrentPlayer.m_wouldsignfor = m_CurrentPlayer.m_WouldSignTeam.Id;
				}
			}
		}
		
		private void comboNotSignFor_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Same rule as the team the player would sign for: entry 0 clears both the team and
			// its id, and other entries store the team and its Id.
			if(comboNotSignFor.SelectedIndex == 0)
			{
				m_CurrentPlayer.m_WouldNotSignTeam = null;
				m_CurrentPlayer.m_wouldnotsignfor = 0;
			}
			else
			{
				m_CurrentPlayer.m_WouldNotSignTeam = (Team)comboNotSignFor.SelectedItem;
				if(m_CurrentPlayer.m_WouldNotSignTeam != null)
				{
			    	m_CurrentPlayer.m_wouldnotsignfor = m_CurrentPlayer.m_WouldNotSignTeam.Id;
				}
			}
		}

		private void numericRetirementAge_ValueChanged(object sender, EventArgs e)
		{
			m_CurrentPlayer.m_retirementage = (int)numericRetirementAge.Value;
		}
		
		private void numericLearningSpeed_ValueChanged(object sender, EventArgs e)
		{
			m_CurrentPlayer.m_learningspeed = (int)numericLearningSpeed.Value;
		}
		
		private void domainInternationalReputation_SelectedItemChanged(object sender, EventArgs e)
		{
			// Reputation is stored one above the control's index, so the first entry (index 0) is
			// stored as 1.
			m_CurrentPlayer.m_internationalreputation = domainInternationalReputation.SelectedIndex + 1;
		}
		
		private void domainDevelopmentType_SelectedItemChanged(object sender, EventArgs e)
		{
			// Also one above the index, as with reputation.
			m_CurrentPlayer.m_developmenttypecode = domainDevelopmentType.SelectedIndex + 1;
		}
		
		private void domainDevelopmentStyle_SelectedItemChanged(object sender, EventArgs e)
		{
			// Also one above the index.
			m_CurrentPlayer.m_developmentstylecode = domainDevelopmentStyle.SelectedIndex + 1;
		}
		
		private void domainPlayingStyle_SelectedItemChanged(object sender, EventArgs e)
		{
			// Unlike the three fields above, playing style is stored as the raw index, with no
			// offset.
			m_CurrentPlayer.m_playingstyle = domainPlayingStyle.SelectedIndex;
		}

		private void numericCelebration_ValueChanged(object sender, EventArgs e)
		{
			m_CurrentPlayer.m_celebration = (int)numericCelebration.Value;
		}
		
		private void checkFlexible_CheckedChanged(object sender, EventArgs e)
		{
			// Each check box below writes its Checked state straight into one boolean field of the
			// player. None of them checks the appearance flag.
			m_CurrentPlayer.m_flexibility = checkFlexible.Checked;
		}
		
		private void checkInjuryProne_CheckedChanged(object sender, EventArgs e)
		{
			m_CurrentPlayer.m_injuryprone = checkInjuryProne.Checked;
		}
		
		private void checkAdaptability_CheckedChanged(object sender, EventArgs e)
		{
			m_CurrentPlayer.m_adaptability = checkAdaptability.Checked;
		}
		
		private void checkAmbition_CheckedChanged(object sender, EventArgs e)
		{
			m_CurrentPlayer.m_ambition = checkAmbition.Checked;
		}
		
		private void checkFansFavourite_CheckedChanged(object sender, EventArgs e)
		{
			m_CurrentPlayer.m_fansfavourite = checkFansFavourite.Checked;
		}
		
		private void checkHighClubIdentification_CheckedChanged(object sender, EventArgs e)
		{
			m_CurrentPlayer.m_highclubidentification = checkHighClubIdentification.Checked;
		}
		
		private void checkLowClubIdentification_CheckedChanged(object sender, EventArgs e)
		{
			m_CurrentPlayer.m_lowclubidentification = checkLowClubIdentification.Checked;
		}
		
		private void checkMediaDarling_CheckedChanged(object sender, EventArgs e)
		{
			m_CurrentPlayer.m_mediadarling = checkMediaDarling.Checked;
		}
		
		private void checkScandalProne_CheckedChanged(object sender, EventArgs e)
		{
			m_CurrentPlayer.m_scandalprone = checkScandalProne.Checked;
		}
		
		private void checkHighTraining_CheckedChanged(object sender, EventArgs e)
		{
			m_CurrentPlayer.m_hightrainingworkrate = checkHighTraining.Checked;
		}
		
		private void checkLowTraining_CheckedChanged(object sender, EventArgs e)
		{
			m_CurrentPlayer.m_lowtrainingworkrate = checkLowTraining.Checked;
		}
		
		private void checkInflexible_CheckedChanged(object sender, EventArgs e)
		{
			m_CurrentPlayer.m_inflexible = checkInflexible.Checked;
		}

		private void checkLeadership_CheckedChanged(object sender, EventArgs e)
		{
			m_CurrentPlayer.m_leadership = checkLeadership.Checked;
		}		
		
		private void checkLowconcentration_CheckedChanged(object sender, EventArgs e)
		{
			m_CurrentPlayer.m_lowconcentration = checkLowconcentration.Checked;
		}
		
		private void checkStaysongoalline_CheckedChanged(object sender, EventArgs e)
		{
			m_CurrentPlayer.m_staysongoalline = checkStaysongoalline.Checked;
		}
		
		private void checkRushesoutofgoal_CheckedChanged(object sender, EventArgs e)
		{
			m_CurrentPlayer.m_rushesoutofgoals = checkRushesoutofgoal.Checked;
		}
		
		private void checkPuncher_CheckedChanged(object sender, EventArgs e)
		{
			m_CurrentPlayer.m_puncher = checkPuncher.Checked;
		}
		
		private void checkPushesupforcorners_CheckedChanged(object sender, EventArgs e)
		{
			m_CurrentPlayer.m_pushesforcorners = checkPushesupforcorners.Checked;
		}
		
		private void checkSelfish_CheckedChanged(object sender, EventArgs e)
		{
			m_CurrentPlayer.m_selfish = checkSelfish.Checked;
		}
		
		private void checkLongshottaker_CheckedChanged(object sender, EventArgs e)
		{
			m_CurrentPlayer.m_longshottaker = checkLongshottaker.Checked;
		}
		
		private void checkDiver_CheckedChanged(object sender, EventArgs e)
		{
			m_CurrentPlayer.m_diver = checkDiver.Checked;
		}
		
		private void checkHoldsup_CheckedChanged(object sender, EventArgs e)
		{
			m_CurrentPlayer.m_holdsup = checkHoldsup.Checked;
		}
		
		private void checkLatecrosser_CheckedChanged(object sender, EventArgs e)
		{
			m_CurrentPlayer.m_latecrosser = checkLatecrosser.Checked;
		}
		
		private void checkEarlycrosser_CheckedChanged(object sender, EventArgs e)
		{
			m_CurrentPlayer.m_earlycrosser = checkEarlycrosser.Checked;
		}
		
		private void checkPlaymaker_CheckedChanged(object sender, EventArgs e)
		{
			m_CurrentPlayer.m_playmaker = checkPlaymaker.Checked;
		}
		
		private void checkOnetimepasser_CheckedChanged(object sender, EventArgs e)
		{
			m_CurrentPlayer.m_onetimepasser = checkOnetimepasser.Checked;
		}
		
		private void checkLongthrows_CheckedChanged(object sender, EventArgs e)
		{
			m_CurrentPlayer.m_longthrows = checkLongthrows.Checked;
		}
		
		private void checkTechnicaldribbler_CheckedChanged(object sender, EventArgs e)
		{
			m_CurrentPlayer.m_technicaldribbler = checkTechnicaldribbler.Checked;
		}
		
		private void checkComesforcrosses_CheckedChanged(object sender, EventArgs e)
		{
			m_CurrentPlayer.m_comesforcrosses = checkComesforcrosses.Checked;
		}
		
		private void checkDivesintotackles_CheckedChanged(object sender, EventArgs e)
		{
			m_CurrentPlayer.m_divesintotackles = checkDivesintotackles.Checked;
		}
		
		#endregion
		
		#region Appearance
		
		/// <summary>
		/// Only redraws the texture view, and nothing on the player changes.
		/// </summary>
		private void checkShowGenericTextures_CheckedChanged(object sender, EventArgs e)
		{
			GetAndShowTextures();
		}

		private void numericHairType_ValueChanged(object sender, EventArgs e)
		{
			// Skipped while m_GenericAppearanceSema is false, so values written to the control
			// during a randomize are not applied here.
			if(m_GenericAppearanceSema)
			{
				m_CurrentPlayer.m_hairtypecode = (int)numericHairType.Value;
				// The hair geometry code is kept equal to the hair type code.
				m_CurrentPlayer.m_hairtypegeometrycode = m_CurrentPlayer.m_hairtypecode;
				// c_LowHair maps the hair type to an index in m_FarHairButtons. Checking that
				// button raises radioFarHair_CheckedChanged, which stores the same index as
				// m_lowmedhairtypeid, so if c_LowHair gives 4, button 4 is checked and 4 is
				// stored.
				m_FarHairButtons[GenericHead.c_LowHair[m_CurrentPlayer.m_hairtypecode]].Checked = true;
				if(checkShow3D.Checked || checkShowTextures.Checked)
	            {
					if(!m_CurrentPlayer.HasSpecificHeadModel)
	            	{
		           		// The hair texture, not the face texture, is cleaned before the refresh,
		           		// because hair type affects the hair.
		           		m_CurrentPlayer.CleanHairTexture();
		            	GetAndShowTextures();
		            	ShowHead3D();
	            	}
	            }
			}
		}
		
		private void domainFacialHair_SelectedItemChanged(object sender, EventArgs e)
		{
			if(m_GenericAppearanceSema)
			{
				m_CurrentPlayer.m_facialhairtypecode = domainFacialHair.SelectedIndex;
				// The 2D photo is regenerated from the codes only for players without a specific
				// photo, and a specific photo is kept as it is.
				if(!m_CurrentPlayer.m_HasSpecificPhoto)
				{
					viewer2DPlayerGui.Picture = m_CurrentPlayer.GetPhoto();
				}
				if(checkShow3D.Checked || checkShowTextures.Checked)
	            {
					if(!m_CurrentPlayer.HasSpecificHeadModel)
	            	{
		            	// Facial hair is part of the face texture, so that texture is cleaned
		            	// before the refresh.
		            	m_CurrentPlayer.CleanFaceTexture();
		            	GetAndShowTextures();
		            	ShowHead3D();
	            	}
	            }
			}
		}
		
		private void domainHairColor_SelectedItemChanged(object sender, EventArgs e)
		{
			if(m_GenericAppearanceSema)
			{
				m_CurrentPlayer.m_haircolorcode = domainHairColor.SelectedIndex;
				if(!m_CurrentPlayer.m_HasSpecificPhoto)
				{
					viewer2DPlayerGui.Picture = m_CurrentPlayer.GetPhoto();
				}
				if(checkShow3D.Checked || checkShowTextures.Checked)
	            {
					if(!m_CurrentPlayer.HasSpecificHeadModel)
	            	{
	            		// Hair colour lives in the hair texture, so that texture is cleaned here.
	            		m_CurrentPlayer.CleanHairTexture();
	            		GetAndShowTextures();
	            		ShowHead3D();
	            	}
	            }
			}
		}
		
		private void checkShow3D_CheckedChanged(object sender, EventArgs e)
		{
			// Toggling the 3D box either way calls ShowHead3D with no change to the player.
			ShowHead3D();
		}
		
		private void checkShowTexures_CheckedChanged(object sender, EventArgs e)
		{
			GetAndShowTextures();
		}
		
		private void buttonImport3DModel_Click(object sender, EventArgs e)
		{
			// The browse call can update m_PlayerCurrentFolder through ref, so the next dialog
			// starts there. A null result ends the import with the player unchanged.
			string zdatafile = FifaEnvironment.BrowseAndCheckModel(ref m_PlayerCurrentFolder);
			if(zdatafile == null)
			{
				return;
			}
			m_CurrentPlayer.SetHeadModel(zdatafile);
			// The face is reloaded after the model is set so the form reflects the new head.
			LoadPlayerFace();
		}
		
		private void buttonExport3DModel_Click(object sender, EventArgs e)
		{
			// Export applies only to a player with a specific head model, and a null file name
			// skips it.
			if(m_CurrentPlayer.HasSpecificHeadModel)
			{
				string filename = m_CurrentPlayer.SpecificHeadModelFileName();
				if(filename != null)
				{
					FifaEnvironment.AskAndExportFromZdata(filename, ref m_PlayerCurrentFolder);
				}
			}
		}
		
		private void buttonRemove3DModel_Click(object sender, EventArgs e)
		{
			// The user is asked first, and No or Cancel stops the removal. Any other result goes
			// on.
			DialogResult r = FifaEnvironment.UserMessages.ShowMessage(10);
			if(r == DialogResult.No || r == DialogResult.Cancel)
			{
				return;
			}
			if(m_CurrentPlayer.HasSpecificHeadModel)
			{
				// After the player's own model is deleted, the head model is fetched again and the
				// face reloaded so the form shows the replacement.
				m_CurrentPlayer.DeleteHeadModel();
				m_CurrentPlayer.GetHeadModel();
				LoadPlayerFace();
			}
		}
		
		private void buttonRandomizeAppearance_Click(object sender, EventArgs e)
		{
			m_CurrentPlayer.RandomizeAppearance();
			// The flag is cleared while the three controls are set from the randomized player, so
			// their handlers do not each clean textures and redraw. Their hair, facial hair and
			// far-hair logic is skipped too.
			m_GenericAppearanceSema = false;
			numericHairType.Value = m_CurrentPlayer.m_hairtypecode;
			domainFacialHair.SelectedIndex = m_CurrentPlayer.m_facialhairtypecode;
			domainHairColor.SelectedIndex = m_CurrentPlayer.m_haircolorcode;
			if(!m_CurrentPlayer.m_HasSpecificPhoto)
			{
				viewer2DPlayerGui.Picture = m_CurrentPlayer.GetPhoto();
			}
			if(checkShow3D.Checked || checkShowTextures.Checked)
            {
				if(!m_CurrentPlayer.HasSpecificHeadModel)
            	{
	           		// Randomizing changes both hair and face, so both textures are cleaned before
	           		// the single refresh.
	           		m_CurrentPlayer.CleanHairTexture();
	           		m_CurrentPlayer.CleanFaceTexture();
					GetAndShowTextures();
					ShowHead3D();
            	}
            }
			// The flag is restored last, and later edits to those controls are applied again.
			m_GenericAppearanceSema = true;
		}

        private void radioButtonLatin_CheckedChanged(object sender, EventArgs e)
        {
            // The Latin set goes through the shared head-model logic with its own combo and model
            // table.
            CheckHeadModelSet(radioButtonLatin, comboLatinModels, GenericHead.c_LatinModels);
        }

        private void radioButtonAfrican_CheckedChanged(object sender, EventArgs e)
        {
            // The African set goes through the same shared logic with its own combo and model
            // table.
            CheckHeadModelSet(radioButtonAfrican, comboAfricanModels, GenericHead.c_AfricanModels);
        }

        // Does for a head model set what radioButtonAsiatic_CheckedChanged does for its own: the
        // set's combo shows while its button is checked, and then its model is the head type.
        private void CheckHeadModelSet(RadioButton radio, ComboBox combo, int[] models)
        {
            // An unselected combo is set to entry 0 so models can always be indexed. Setting it
            // may itself raise the combo's change handler.
            if (combo.SelectedIndex < 0)
            {
                combo.SelectedIndex = 0;
            }
            // CheckedChanged fires both for the button being checked and for the one losing its
            // check, so the combo is also hidden for the unchecked set.
            combo.Visible = radio.Checked;
            if (radio.Checked)
            {
                radio.BackColor = Color.LightSkyBlue;
                // The combo index picks the head type from the set's table, so index 2 gives
                // models[2]. Nothing is written or redrawn when the player already has that head
                // type.
                if (m_CurrentPlayer.m_headtypecode != models[combo.SelectedIndex])
                {
                    m_CurrentPlayer.m_headtypecode = models[combo.SelectedIndex];
                    // The 3D redraw needs the appearance flag set, the 3D box checked and no
                    // specific head model. The head type is stored either way.
                    if (m_GenericAppearanceSema && checkShow3D.Checked && !m_CurrentPlayer.HasSpecificHeadModel)
                    {
                        ShowHead3D();
                    }
                }
            }
            else
            {
                radio.BackColor = Color.Transparent;
            }
        }

        // A head model combo goes through its set's handler, which applies the chosen model only
        // while the set's button is checked.
        private void comboHeadModels_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (sender == comboCaucasicModels)
            {
                radioButtonCaucasic_CheckedChanged(sender, e);
            }
            else if (sender == comboLatinModels)
            {
                radioButtonLatin_CheckedChanged(sender, e);
            }
            else if (sender == comboAfricanModels)
            {
                radioButtonAfrican_CheckedChanged(sender, e);
            }
            else
            {
                // Any sender other than the Caucasic, Latin and African combos is treated as the
                // Asiatic one.
                radioButtonAsiatic_CheckedChanged(sender, e);
            }
        }

        // The checked far-hair button stores its id, the button's index in m_FarHairButtons.
        private void radioFarHair_CheckedChanged(object sender, EventArgs e)
        {
            // The Checked test skips the event raised by the button that was unchecked, so only
            // the newly checked button stores its index.
            if (m_GenericAppearanceSema && ((RadioButton)sender).Checked)
            {
                // IndexOf gives -1 for a sender that is not in m_FarHairButtons.
                m_CurrentPlayer.m_lowmedhairtypeid = Array.IndexOf(m_FarHairButtons, sender);
            }
        }

        // The generic eye colour combo stores the choice and keeps this one on the same entry.
        private void comboEyesColorSpecific_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A cleared combo (-1) is not copied.
            if (comboEyesColorSpecific.SelectedIndex >= 0)
            {
                // Setting comboEyescolor raises its handler, which stores the eye colour and sets
                // this combo to the same index again. The two combos then hold equal indexes.
                comboEyescolor.SelectedIndex = comboEyesColorSpecific.SelectedIndex;
            }
        }
		
		#endregion
		
		#region Reputation
		
		private void listViewPlayingTeams_DoubleClick(object sender, EventArgs e)
		{
			// A double-click with nothing selected is ignored, and otherwise only the first
			// selected row is used.
			if(listViewPlayingTeams.SelectedItems.Count > 0)
			{
				// Each row's Tag holds a Team, and a row with no Tag does nothing.
				Team t = (Team)listViewPlayingTeams.SelectedItems[0].Tag;
				if(t != null)
				{
					MainForm.CM08.JumpTo(t);
				}
  			}
		}
		
		#endregion
		
		#region Personality
		
		private void labelCountry_DoubleClick(object sender, EventArgs e)
		{
			// Navigation happens only when the player has a country object, and the same holds for
			// shoes below.
			if(m_CurrentPlayer.m_Country != null)
			{
				MainForm.CM08.JumpTo(m_CurrentPlayer.m_Country);
			}
		}

		private void labelShoes_DoubleClick(object sender, EventArgs e)
		{
			if(m_CurrentPlayer.m_Shoes != null)
			{
				MainForm.CM08.JumpTo(m_CurrentPlayer.m_Shoes);
			}
		}
		
		private void trackPlayerPositioning_ValueChanged(object sender, EventArgs e)
		{
			
			m_CurrentPlayer.m_positioning = trackPlayerPositioning.Value;
			// Keeps the label text up to its first space and appends the new value, so
			// "Positioning 50" becomes "Positioning 72". The text must hold a space.
			labelPlayerPositioning.Text = labelPlayerPositioning.Text.Substring(0, labelPlayerPositioning.Text.IndexOf(' '));
			labelPlayerPositioning.Text += " " + m_CurrentPlayer.m_positioning.ToString();
			// The flag is cleared while the mean is written into numericPhysicalSkills and
			// restored after, so this block does not run again during that write.
			if(m_AttributesSema)
			{
				m_AttributesSema = false;
				// The physical-skills box shows the mean over the physical group, so it is
				// recomputed whenever positioning, one of its inputs, changes.
				numericPhysicalSkills.Value = m_CurrentPlayer.ComputeMeanAttributes(PlayerFunctions.Physical);
				m_AttributesSema = true;
			}
		}
		
		#endregion
		
		#region Undefined
		
        private void PlayerForm_Load(object sender, EventArgs e)
        {
            // The loaded flag is set before Preset runs, so it is already true during Preset.
            m_IsLoaded = true;
            Preset();
        }
        
        private void toolPhoto_Click(object sender, EventArgs e)
        {   
            // Builds the player photo from the current 3D view: the snapshot gets automatic
            // transparency, then a region of it goes into a new bitmap.
            Bitmap b = viewer3D.Photo();
            // Source region of the snapshot: 224 by 200 pixels starting at (16, 15), so it spans x
            // 16 to 239 and y 15 to 214.
            Rectangle sr = new Rectangle(16, 15, 224, 200);
            // Target region: the 100 by 84 top-left corner of the output. The rest of the 128 by
            // 128 bitmap stays as it was when created.
            Rectangle dr = new Rectangle(0, 0, 100, 84);
            b = FifaUtil.MakeAutoTransparent(b);
    
            Bitmap outb = new Bitmap(128, 128, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            FifaUtil.RemapRectangle(b, sr, outb, dr);
    				
            // The same bitmap becomes the player's photo and the form's 2D picture.
            m_CurrentPlayer.SetPhoto(outb);
            viewer2DPlayerGui.Picture = outb;
        }
        
        private void comboSkintype_SelectedIndexChanged(object sender, EventArgs e)
        {
			// Like the other appearance combos, this one ignores a -1 index and the time while the
			// appearance flag is false.
			if(m_GenericAppearanceSema && comboSkintype.SelectedIndex >= 0)
			{
				m_CurrentPlayer.m_skintypecode = comboSkintype.SelectedIndex;
				if(checkShow3D.Checked || checkShowTextures.Checked)
				{
					if(!m_CurrentPlayer.HasSpecificHeadModel)
            		{
            			m_CurrentPlayer.CleanFaceTexture();
            			GetAndShowTextures();
            			ShowHead3D();
            		}
            	}
            }
        }
        
        private void comboSkinColor_SelectedIndexChanged(object sender, EventArgs e)
        {
			if(m_GenericAppearanceSema && comboSkinColor.SelectedIndex >= 0)
			{
				m_CurrentPlayer.m_facetonecode = comboSkinColor.SelectedIndex;
				// Face tone and skin tone are always set together from the one combo, so they hold
				// the same code.
				m_CurrentPlayer.m_skintonecode = m_CurrentPlayer.m_facetonecode;
				if(checkShow3D.Checked || checkShowTextures.Checked)
				{
					if(!m_CurrentPlayer.HasSpecificHeadModel)
            		{
	          			m_CurrentPlayer.CleanFaceTexture();
		            	GetAndShowTextures();
		            	ShowHead3D();
            		}
				}
			}
        }
        
        private void pictureFacialHairColor_Click(object sender, EventArgs e)
        {
            // Unlike the accessory colours, the facial hair colour code is a 0-based palette index
            // with no offset.
            ColorSelector cs = new ColorSelector(GenericHead.c_FacialHairColorPalette, m_CurrentPlayer.m_facialhaircolorcode);
            DialogResult r = cs.ShowDialog();
            if (r == DialogResult.OK)
            {
                // Only the stored code changes on OK. Neither the combo nor the textures are
                // refreshed here.
                m_CurrentPlayer.m_facialhaircolorcode = cs.SelectedIndex;
            }
            cs.Dispose();
        }
        
        private void comboFacialHairColor_SelectedIndexChanged(object sender, EventArgs e)
        {
			if(m_GenericAppearanceSema && comboFacialHairColor.SelectedIndex >=0)
			{
				m_CurrentPlayer.m_facialhaircolorcode = comboFacialHairColor.SelectedIndex;
				if(checkShow3D.Checked || checkShowTextures.Checked)
				{
					if(!m_CurrentPlayer.HasSpecificHeadModel)
            		{
		            	m_CurrentPlayer.CleanFaceTexture();
		            	GetAndShowTextures();
		            	ShowHead3D();
            		}
				}
			}
        }
        
        private void comboEyescolor_SelectedIndexChanged(object sender, EventArgs e)
        {
			if(m_GenericAppearanceSema && comboEyescolor.SelectedIndex >=0)
			{
				// Keeps the specific-eyes combo on the same entry. Its handler then sets this
				// combo to the index it already has.
				comboEyesColorSpecific.SelectedIndex = comboEyescolor.SelectedIndex;
				// The eye colour id is one above the index, so the first entry is stored as 1.
				m_CurrentPlayer.m_eyecolorid = comboEyescolor.SelectedIndex + 1;
				if(m_CurrentPlayer.HasSpecificHeadModel)
        		{
        			// With a specific head model this field takes the player's Id, and otherwise
        			// the eye colour id.
        			m_CurrentPlayer.m_eyecolorcode_unused = m_CurrentPlayer.Id;
        		}
        		else
        		{
        			m_CurrentPlayer.m_eyecolorcode_unused = m_CurrentPlayer.m_eyecolorid;
        		}
        		// The eye texture is cleaned even when no preview is shown. Only the 3D view is
        		// redrawn, not the texture view.
        		m_CurrentPlayer.CleanEyesTexture();
				if(checkShow3D.Checked)
				{
					ShowHead3D();
				}
			}
        }
        
        private void radioButtonAsiatic_CheckedChanged(object sender, EventArgs e)
        {
            // An unselected combo is set to entry 0 so the model table below always gets a valid
            // index.
            if (comboAsiaticModels.SelectedIndex < 0)
            {
                comboAsiaticModels.SelectedIndex = 0;
            }
            // This handler runs both when the button is checked and when it is unchecked, so the
            // combo and highlight follow the button either way.
            comboAsiaticModels.Visible = radioButtonAsiatic.Checked;
            if (radioButtonAsiatic.Checked)
            {
                radioButtonAsiatic.BackColor = Color.LightSkyBlue;
                // The combo index picks the head type from c_AsiaticModels. When the player
                // already has it, nothing is written or redrawn.
                if (m_CurrentPlayer.m_headtypecode != GenericHead.c_AsiaticModels[comboAsiaticModels.SelectedIndex])
                {
                    m_CurrentPlayer.m_headtypecode = GenericHead.c_AsiaticModels[comboAsiaticModels.SelectedIndex];
                    // Redraws only with the appearance flag set, the 3D box checked and no
                    // specific head model.
                    if (m_GenericAppearanceSema && checkShow3D.Checked && !m_CurrentPlayer.HasSpecificHeadModel)
                    {
                      ShowHead3D();
                    }
                }
            }
            else
            {
                radioButtonAsiatic.BackColor = Color.Transparent;
            }
        }
        
        private void radioButtonCaucasic_CheckedChanged(object sender, EventArgs e)
        {
            // Same steps as the Asiatic handler, with the Caucasic combo and model table. An
            // unselected combo starts at entry 0.
            if (comboCaucasicModels.SelectedIndex < 0)
            {
                comboCaucasicModels.SelectedIndex = 0;
            }
            comboCaucasicModels.Visible = radioButtonCaucasic.Checked;
            if (radioButtonCaucasic.Checked)
            {
                radioButtonCaucasic.BackColor = Color.LightSkyBlue;
                // Index into c_CaucasicModels. The head type is written, and the head possibly
                // redrawn, only on a real change.
                if (m_CurrentPlayer.m_headtypecode != GenericHead.c_CaucasicModels[comboCaucasicModels.SelectedIndex])
                {
                    m_CurrentPlayer.m_headtypecode = GenericHead.c_CaucasicModels[comboCaucasicModels.SelectedIndex];
                    if (m_GenericAppearanceSema && checkShow3D.Checked && !m_CurrentPlayer.HasSpecificHeadModel)
                    {
                      ShowHead3D();
                    }
                }
            }
            else
            {
                radioButtonCaucasic.BackColor = Color.Transparent;
            }
        }
		
        #endregion
    }
}
