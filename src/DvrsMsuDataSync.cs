/*
 * Builds an XML export of DVRS-related radio settings from an IBLDocument, computes a hash over it
 * and returns the XML as text. Build first walks the document into a tree of DvrsElementItem nodes
 * through BuildDvrsExportData. It then turns that tree into XmlElements with the recursive
 * ExportElement, hashes the serialized result, and stamps a language and a modification time. The
 * built XmlDocument and the hash stay on the instance, so Build must run before ConvertXmlToString
 * is called or HashCode is read. Frequency band values come from the two GetCnvChannelBand
 * overloads and from GetTrkChannelBand, which combine frequency range checks with radio option
 * support checks.
 */
using System;
using System.Text;
using System.Xml;
using BL.Core.Interface;
using ASTRO.RadioFeatures.Constraints.Utility;
using System.Globalization;

namespace ASTRO.ConfigurationEditor.SpecialOperations
{
	/// <summary>
	/// Each instance keeps the last built document in xmlDoc. Calling Build again replaces it and
	/// the hash, and ConvertXmlToString only serializes what is already there.
	/// </summary>
	public class DvrsMsuDataSync
	{
		#region Private Data Member

		/// <summary>
		/// Set only by Build and null until then, so calling ConvertXmlToString first ends in a
		/// NullReferenceException.
		/// </summary>
		private XmlDocument xmlDoc;
		/// <summary>
		/// Stays 0 until a Build reaches the hashing step. It keeps an earlier value if a later
		/// Build throws before that step.
		/// </summary>
		public uint HashCode = 0;
		/// <summary>
		/// Looked up with (int)band at the Frequency Band fields, so the position of each name must
		/// match the numeric value of the corresponding ConstraintUtility.FrequencyBand member.
		/// </summary>
		private static string[] FrequencyBandStr =
		{
			"Multiband",
			"VHF",
			"UHF1",
			"UHF2",
			"700",
			"800",
			"900",
		};
		#endregion Private Data Member

		#region Public Method

		/// <summary>
		/// Builds the whole export in a fixed order: XML declaration, element tree, hash over the
		/// serialized text, then the Language and LastModifiedDateTime values.
		/// </summary>
		public void Build(IBLDocument doc)
		{
			// Any failure inside reaches callers only as a CommonException with FileIOError, and
			// the original exception is not passed along. This covers the channel-type and
			// protocol-type exceptions from BuildDvrsExportData and a version string that won't
			// parse.
			try
			{
				// A fresh document per call, so nothing from an earlier Build carries over.
				this.xmlDoc = new XmlDocument();
				// The declaration is the first child and is part of the text that gets hashed
				// below.
				xmlDoc.AppendChild(xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null));

				DvrsElementItem dvrsExportedData = BuildDvrsExportData(doc);

				// ExportElement creates its nodes from xmlDoc, which is why the same document is
				// passed in before the single root element is appended.
				XmlElement dvrsElement = ExportElement(xmlDoc, dvrsExportedData);
				xmlDoc.AppendChild(dvrsElement);

				using (var sw = new System.IO.StringWriter(CultureInfo.InvariantCulture))
				{
					using (var xw = new XmlTextWriter(sw))
					{
						// Serializes while Language, LastModifiedDateTime and DVRS Field Hash are
						// still empty. The stored hash therefore covers the document only in that
						// state, and filling any of them before this line would change the hash.
						xmlDoc.WriteTo(xw);
						string allData = sw.ToString();
						this.HashCode = CRC32.CalculateHashCode(allData);
						// Formats the hash as eight uppercase hex digits, e.g. 255 becomes
						// "000000FF". The XPath finds the field added to the General section of
						// the Radio Wide node.
						xmlDoc.SelectSingleNode("//Node/Section/Field[@Name='DVRS Field Hash']").InnerText = HashCode.ToString("X8", CultureInfo.InvariantCulture);
					}

					// Written after hashing, so neither the language code nor the timestamp below
					// affects HashCode.
					xmlDoc.SelectSingleNode("//Language").InnerText = "en";
					// Local time on a 12-hour clock with an AM/PM designator, formatted with the
					// "en" culture whatever the current culture is.
					xmlDoc.SelectSingleNode("//Field[@Name='LastModifiedDateTime']").InnerText = DateTime.Now.ToString("MM-dd-yyyy hh:mm tt", new CultureInfo("en"));
				}
			}
			catch
			{
				throw new Pritatro.Common.CustomException.CommonException(Pritatro.Common.CustomException.CommonErrorCode.FileIOError, Pritatro.CommonCPS.ResourceRepository.Resources.Export_DVRS_MSU_Data_Failed_Error_Writing_File);
			}
		}

		/// <summary>
		/// Returns the built document as indented XML text. It reads xmlDoc as it is and does not
		/// rebuild or rehash.
		/// </summary>
		public string ConvertXmlToString()
		{
			string content = "";
			using(System.IO.MemoryStream ms = new System.IO.MemoryStream())
			{
				// With a null encoding XmlTextWriter writes UTF-8, which matches the declaration
				// and the UTF-8 reader below.
				XmlTextWriter writer = new XmlTextWriter(ms, null);
				writer.Formatting = System.Xml.Formatting.Indented;
				xmlDoc.WriteTo(writer);
				// Flush pushes buffered output into the stream before it is rewound; without it
				// the read could miss the tail.
				writer.Flush();
				// Rewinds to the start so ReadToEnd returns everything that was written.
				ms.Position = 0;
				content = new System.IO.StreamReader(ms, System.Text.Encoding.UTF8).ReadToEnd();
			}
			
			return content;
		}

		#endregion Public Method

		#region Private Method

		/// <summary>
		/// Walks the document into a DvrsElementItem tree: a fixed header, one Radio Wide node, and
		/// one Zone Channel Assignment node for each zone with at least one channel that has a DVRS
		/// profile. Channel fields differ between conventional and trunked channels, and values
		/// that do not apply are written as "N/A".
		/// </summary>
		private DvrsElementItem BuildDvrsExportData(IBLDocument doc)
		{
			// Takes the text before the first dot and drops its first character, e.g. "X13.02"
			// gives "X13" and then 13. A non-numeric remainder makes Convert.ToInt16 throw, which
			// Build turns into its file error.
			int codeplugMajorVersion = Convert.ToInt16(doc.CodeplugVersion.Split('.')[0].Substring(1), CultureInfo.InvariantCulture);

			// Arguments are element name, Name attribute value and text. A null attribute or null
			// text is left off by ExportElement.
			DvrsElementItem root = new DvrsElementItem("DVRS_xml_doc", null, null);
			root.Add(new DvrsElementItem("Version", null, "1"));
			// Empty placeholders that Build fills after the hash is computed.
			root.Add(new DvrsElementItem("Language", null, ""));
			root.Add(new DvrsElementItem("Field", "LastModifiedDateTime", ""));

			DvrsElementItem child = new DvrsElementItem("Node", "Radio Wide", null);
			root.Add(child);

			DvrsElementItem section = new DvrsElementItem("Section", "General", null);
			child.Add(section);
			// Reads the first Language record, then the first record of its LanguageList child,
			// then the display-language list field, whose value is used as a resource key.
			var dispMenuLangSel = (doc.Root.GetRecSetOfTopLevel("Language")[0].GetChild("LanguageList") as IRecSet)[0].GetField("DispMenuAdvancedLanguageSelection_A8386") as IListField;
			section.Add(new DvrsElementItem("Field", "Radio Display Language", ConvertDispMenuLanguage(dispMenuLangSel.Value)));

			var chBandSplit = doc.Root.GetRecSetOfTopLevel("RadioWide")[0].GetField("RadWideTransmitPowerLevelsBandSplitOverride_A41064") as IListField;
			string ovlpRegionBandPref = "N/A";
			// When the band split override is tiered out, the field is written as "N/A" instead of
			// going through a resource lookup.
			if (!chBandSplit.TieredOut)
			{
				ovlpRegionBandPref = ConvertTransmitPowerLevelsBandSplitOverride(chBandSplit.Value);
			}
			section.Add(new DvrsElementItem("Field", "Overlap Region Band Preference", ovlpRegionBandPref));
			// Stays empty here; Build writes the hash into it after serializing.
			section.Add(new DvrsElementItem("Field", "DVRS Field Hash", ""));

			// Zones are visited in record order, and each zone's channels in theirs, which sets
			// the order of nodes in the output.
			foreach (IRecord zone in doc.Root.GetRecSetOfTopLevel("Zones"))
			{
				// Set only after a channel passes the profile check below, and it decides whether
				// zoneNode reaches root.
				bool dvrsUsedZone = false; //true if any channel has associated DVRS profile
				DvrsElementItem zoneNode = new DvrsElementItem("Node", "Zone Channel Assignment", null);
				DvrsElementItem zoneSection = new DvrsElementItem("Section", "Zone", null);
				zoneNode.Add(zoneSection);
				zoneSection.Add(new DvrsElementItem("Field", "Zone Name", (zone.GetField("ZnChanCfgZoneZoneName_A9724") as IStrField).Value));
				// Record numbers are zero-based; adding one gives the displayed number, so record
				// 0 is written as "1".
				zoneSection.Add(new DvrsElementItem("Field", "Zone Number", (zone.RecNum + 1).ToString(CultureInfo.InvariantCulture)));

				foreach (IRecord chan in (IRecSet)zone.GetChild("Channel"))
				{
					IListField chType = chan.GetField("ZnChanCfgChannelsChannelType_A22241") as IListField;
					IRefField persRef = null;
					var isConventional = false;
					// Only the trunked and conventional list keys are accepted. Any other channel
					// type throws and aborts the whole export.
					if (chType.Value == ASTRO.RadioFeatures.Consts.ZnChanCfgChannelsChannelType_A22241_Lov.ID_TRK.Key)
					{
						isConventional = false;
					}
					else if (chType.Value == ASTRO.RadioFeatures.Consts.ZnChanCfgChannelsChannelType_A22241_Lov.ID_CNV.Key)
					{
						isConventional = true;
					}
					else
					{
						throw new Exception("unrecognized set name = " + chan.Name);
					}

					var persField = chan.GetField("ZnChanCfgChannelsPersonality_A8698") as IRefField;
					// The DVRS profile sits on the channel's personality, in a conventional or a
					// trunked field. A channel whose profile reference selects nothing is skipped,
					// and no section is written for it.
					if (isConventional)
					{
						persRef = persField.SelRecord.GetField("CnvPerFeaturesDVRSProf_A41794") as IRefField;
						if (persRef.SelRecord == null)
							continue;
					}
					else
					{
						persRef = persField.SelRecord.GetField("TrkPerFeaturesDVRSProf_A41796") as IRefField;
						if (persRef.SelRecord == null)
							continue;
					}


					dvrsUsedZone = true;

					// Each qualifying channel gets its own Channels section, appended to the zone
					// node in channel order.
					DvrsElementItem chanSection = new DvrsElementItem("Section", "Channels", null);
					zoneNode.Add(chanSection);

					chanSection.Add(new DvrsElementItem("Field", "Channel Name", (chan.GetField("ZnChanCfgChannelsChannelName_A7659") as IStrField).Value));
					chanSection.Add(new DvrsElementItem("Field", "Channel Number", (chan.RecNum + 1).ToString(CultureInfo.InvariantCulture)));
					// The resource key is chosen from isConventional as the literal "ID_CNV" or
					// "ID_TRK".
					chanSection.Add(new DvrsElementItem("Field", "Channel Type", ConvertChannelType(isConventional ? "ID_CNV" : "ID_TRK")));

					//it's a conventional channel
					if (isConventional)
					{
						var rxVoiceSigType = persField.SelRecord.GetField("CnvPerRxOptionsRxVoiceSignalType_A9044") as IListField;
						var txVoiceSigType = persField.SelRecord.GetField("CnvPerTxOptionsTxVoiceSignalType_A9574") as IListField;
						chanSection.Add(new DvrsElementItem("Field", "Rx Voice / Signal Type", ConvertRxVoiceSignalType(rxVoiceSigType.Value)));
						chanSection.Add(new DvrsElementItem("Field", "Tx Voice / Signal Type", ConvertTxVoiceSignalType(txVoiceSigType.Value)));

						//look for signaling type setting
						ovlpRegionBandPref = "N/A";
						// ovlpRegionBandPref is reused from here on as a scratch value; the Radio
						// Wide field already holds its own element.
						var signalingSignalType = persField.SelRecord.GetField("CnvPerSignalingSignalingType_A9129") as IListField;
						// The signaling type is looked up only when the receive voice type is not
						// ASTRO. For ASTRO receive it stays "N/A".
						if (rxVoiceSigType.Value != ASTRO.RadioFeatures.Consts.CnvPerRxOptionsRxVoiceSignalType_A9044_Lov.ID_ASTRO.Key)
						{
							ovlpRegionBandPref = ConvertSignalingSignalingType(signalingSignalType.Value);
						}
						chanSection.Add(new DvrsElementItem("Field", "Non-ASTRO\\Signaling Type", ovlpRegionBandPref));

						//used to store zone/channel number in emergency revert field
						string revertZoneString = "N/A";
						string revertChanString = "N/A";
						var emergencyRevertType = persField.SelRecord.GetField("CnvPerSignalingRevertType_A8953") as IListField;
						// A revert type that is not applicable leaves both values "N/A".
						if (emergencyRevertType.Applicable)
						{
							var revertType = emergencyRevertType.ValueChoiceMap.FindCPValueByStringValue(emergencyRevertType.Value);
							// A selected-channel revert writes zone "0" and channel "0". A
							// revert-channel setting writes the one-based record numbers of the
							// referenced zone and channel, e.g. the second zone and fifth channel
							// give "2" and "5". Any other value keeps "N/A".
							if (emergencyRevertType.Value == ASTRO.RadioFeatures.Consts.CnvPerSignalingRevertType_A8953_Lov.ID_SELECTEDCHANNEL.Key)
							{
								//selected
								revertZoneString = "0";
								revertChanString = "0";
							}
							else if (emergencyRevertType.Value == ASTRO.RadioFeatures.Consts.CnvPerSignalingRevertType_A8953_Lov.ID_REVERTCHANNEL.Key)
							{
								//alt
								var revertZoneField = persField.SelRecord.GetField("CnvPerSignalingRevertZone_A13269") as IRefField;
								var revertChannelField = persField.SelRecord.GetField("CnvPerSignalingRevertChannel_A13267") as IRefField;
								revertZoneString = (revertZoneField.SelRecord.RecNum+1).ToString(CultureInfo.InvariantCulture);
								revertChanString = (revertChannelField.SelRecord.RecNum+1).ToString(CultureInfo.InvariantCulture);
							}
						}
						chanSection.Add(new DvrsElementItem("Field", "Emergency Revert\\Revert Zone", revertZoneString));
						chanSection.Add(new DvrsElementItem("Field", "Emergency Revert\\Revert Channel", revertChanString));
					
						//Talkgroup id
						string tgId = "N/A";
						// The conventional talkgroup comes from the channel's conventional channel
						// reference record, not from the personality.
						var convChannel = chan.GetField("ZnChanCfgChannelsConventionalChannelReference_A20560") as IRefField;
						var astroTg = convChannel.SelRecord.GetField("CnvPerConventionalChannelOptionsASTROTalkgroupID_A9281") as IRefField;
						// Written as four hex digits only when the field is not tiered out, is
						// applicable and selects a record, e.g. 100 gives "0064"; otherwise it
						// stays "N/A".
						if (!astroTg.TieredOut && astroTg.Applicable && astroTg.SelRecord != null)
						{
							tgId = (astroTg.SelRecord.GetField("AstTlkgrpLstTalkgroupListTalkgroupID_A9282") as IIntegerField).Value.ToString("X4", CultureInfo.InvariantCulture);
						}
						chanSection.Add(new DvrsElementItem("Field", "Talkgroup ID", tgId));

						// Major version 13 and above adds Outbound System Repeat ahead of MSU
						// System PTT, so older versions produce one field fewer per channel.
						if (codeplugMajorVersion >= 13)
						{
							//system repeat
							var outboundSystemRepeatInLocalMode = persRef.SelRecord.GetField("DVRSProfGeneralOutSysRepLocalMode_A41804") as IBoolField;
							chanSection.Add(new DvrsElementItem("Field", "Outbound System Repeat in Local Mode", outboundSystemRepeatInLocalMode.Value.ToString()));
						}

						// Read from persRef.SelRecord, which the profile check above guarantees is
						// set. It is written as bool.ToString text, "True" or "False".
						var msuSysPTTLocalMode = persRef.SelRecord.GetField("DVRSProfGeneralMSUSysPTTInLocalMode_A41803") as IBoolField;
						chanSection.Add(new DvrsElementItem("Field", "MSU System PTT in Local Mode", msuSysPTTLocalMode.Value.ToString()));

						//Frequency band
						var receiveOnlyPer = persField.SelRecord.GetField("CnvPerRxOptionsReceiveOnlyPersonality_A8916") as IBoolField;
						ConstraintUtility.FrequencyBand band;
						var rxFreqField = convChannel.SelRecord.GetField("CnvPerConventionalChannelOptionsRxFrequency_A8911") as IDecimalField;
						var txFreqField = convChannel.SelRecord.GetField("CnvPerConventionalChannelOptionsTxFrequency_A9414") as IDecimalField;
						// A receive-only personality is classified by its receive frequency alone.
						// Otherwise both frequencies must agree on a single band.
						if (receiveOnlyPer.Value)
							band = GetCnvChannelBand(rxFreqField.Value, doc);
						else
							band = GetCnvChannelBand(rxFreqField.Value, txFreqField.Value, doc);
						chanSection.Add(new DvrsElementItem("Field", "Frequency Band", FrequencyBandStr[(int)band]));
					}
					else
					{
						// The protocol key follows the personality's set type: ASTRO 25 or Common
						// Type II. Any other type throws.
						string protocolType = "";
						if (persField.CurReferSetType == "ASTRO25TrunkingPersonality")
							protocolType = "ID_ASTRO25";
						else if (persField.CurReferSetType == "CommonTypeIITrunkingPersonality")
							protocolType = "ID_II";
						else
							throw new Exception("unrecognized protocal type = " + persField.CurReferSetType);

						chanSection.Add(new DvrsElementItem("Field", "System Info\\Protocol Type", ConvertProtocolType(protocolType)));

						//Default RCM ID
						if (persField.CurReferSetType == "ASTRO25TrunkingPersonality")
						{
							// Follows the personality to its system, then to that system's fixed
							// network equipment record, and writes the default RCM address as six
							// hex digits, e.g. 100 gives "000064". Type II personalities get
							// "N/A".
							var defaultRCMAddr = ((persField.SelRecord.GetField("TrkPerGeneralSystem_A9237") as IRefField).SelRecord.GetField("TrkSysFixedNetworkEquipment_42165") as IRefField).SelRecord.GetField("TrkSysASTRO25DefaultRCMAddress_A7813") as IIntegerField;
							chanSection.Add(new DvrsElementItem("Field", "Default RCM ID", defaultRCMAddr.Value.ToString("X6", CultureInfo.InvariantCulture)));
						}
						else
						{
							chanSection.Add(new DvrsElementItem("Field", "Default RCM ID", "N/A"));
						}

						//X2 Voice Capable
						ovlpRegionBandPref = "N/A";
						if (persField.CurReferSetType == "ASTRO25TrunkingPersonality")
						{
							// X2 voice capability is written only when the field is neither tiered
							// out nor inapplicable. Type II personalities and the other cases keep
							// "N/A".
							var voiceCapable = ((persField.SelRecord.GetField("TrkPerGeneralSystem_A9237") as IRefField).SelRecord.GetField("TrkSysFixedNetworkEquipment_42165") as IRefField).SelRecord.GetField("TrkSysASTRO25F2VoiceCapable_A1395") as IBoolField;
							if (!voiceCapable.TieredOut && voiceCapable.Applicable)
							{
								ovlpRegionBandPref = voiceCapable.Value.ToString();
							}
						}
						chanSection.Add(new DvrsElementItem("Field", "X2 Voice Capable", ovlpRegionBandPref));

						//Phase2 Voice Capable
						ovlpRegionBandPref = "N/A";
						if (persField.CurReferSetType == "ASTRO25TrunkingPersonality")
						{
							// Unlike the X2 field above, this one is checked only for Applicable,
							// not for TieredOut.
							var p2VoiceCapable = ((persField.SelRecord.GetField("TrkPerGeneralSystem_A9237") as IRefField).SelRecord.GetField("TrkSysFixedNetworkEquipment_42165") as IRefField).SelRecord.GetField("TrkSysASTRO25Phase2VoiceCapable_A37972") as IBoolField;
							if (p2VoiceCapable.Applicable)
							{
								ovlpRegionBandPref = p2VoiceCapable.Value.ToString();
							}
						}
						chanSection.Add(new DvrsElementItem("Field", "Phase 2 Voice Capable", ovlpRegionBandPref));

						string emergencyTalkbackTgId = "N/A";
						string emergencyRevertZone = "N/A";
						string emergencyRevertChan = "N/A";
						var trkLabtoolTrunkingEmergencyProfileCompositeID = persField.SelRecord.GetField("TrkPerLabtoolTrunkingEmergencyProfileCompositeItemID_A19980") as IRefField;
						var emergencyRevertType = persField.SelRecord.GetField("TrkPerGeneralEmergencyRevertType_A41914") as IListField;
						var revertZone = persField.SelRecord.GetField("TrkPerGeneralRevertZone_A41916") as IRefField;
						var revertChannel = persField.SelRecord.GetField("TrkPerGeneralRevertChannel_A41917") as IRefField;
						// The null-conditional read leaves emergencyTA_Tgid null when no emergency
						// profile is selected. It is dereferenced only inside the branch that
						// requires that record.
						var emergencyTA_Tgid = trkLabtoolTrunkingEmergencyProfileCompositeID.SelRecord?.GetField("TrkEmerProfGeneralTalkgroup_A8969") as IIntegerField;
						if (trkLabtoolTrunkingEmergencyProfileCompositeID.SelRecord != null)
						{
							var emergencyTalkback = trkLabtoolTrunkingEmergencyProfileCompositeID.SelRecord.GetField("TrkEmerProfGeneralEmergencyTalkback_A9268") as IListField;
							// Tactical talkback writes talkgroup "0". Revert talkback depends on
							// the personality's revert type. An applicable system revert writes
							// "0", plus one-based zone and channel numbers when both references
							// select records. Anything else writes the profile's talkgroup as four
							// hex digits. Other talkback values leave all three fields "N/A".
							if (emergencyTalkback.Value == ASTRO.RadioFeatures.Consts.TrkEmerProfGeneralEmergencyTalkback_A9268_Lov.ID_TACTICAL.Key)
							{
								emergencyTalkbackTgId = "0";
							}
							else if (emergencyTalkback.Value == ASTRO.RadioFeatures.Consts.TrkEmerProfGeneralEmergencyTalkback_A9268_Lov.ID_REVERT.Key)
							{
								if (emergencyRevertType.Applicable && emergencyRevertType.Value == ASTRO.RadioFeatures.Consts.TrkPerGeneralEmergencyRevertType_A41914_Lov.ID_SYSTEMREVERT.Key)
								{
									//System Revert
									emergencyTalkbackTgId = "0";
									if (revertZone.SelRecord != null
										&& revertChannel.SelRecord != null)
									{
										emergencyRevertZone = (revertZone.SelRecord.RecNum + 1).ToString(CultureInfo.InvariantCulture);
										emergencyRevertChan = (revertChannel.SelRecord.RecNum + 1).ToString(CultureInfo.InvariantCulture);
									}
								}
								else
								{
									//TA
									emergencyTalkbackTgId = emergencyTA_Tgid.Value.ToString("X4", CultureInfo.InvariantCulture);
								}
							}
						}
						chanSection.Add(new DvrsElementItem("Field", "Emergency Talkback Revert\\Talkgroup ID", emergencyTalkbackTgId));
						chanSection.Add(new DvrsElementItem("Field", "Emergency System Revert\\Revert Zone", emergencyRevertZone));
						chanSection.Add(new DvrsElementItem("Field", "Emergency System Revert\\Revert Channel", emergencyRevertChan));

						//Talkgroup id
						string talkGroupId = "";
						var talkGroup = chan.GetField("ZnChanCfgChannelsTalkgroup_A9276") as IRefField;
						// When the channel's talkgroup record and that record's talkgroup
						// reference are both set, the ID is the referenced talkgroup value in four
						// hex digits. Otherwise the field's raw value goes through
						// ConvertTalkgroup as a resource key.
						if (talkGroup.SelRecord != null)
						{
							var talkGroupRef = talkGroup.SelRecord.GetField("TrkPerTalkgroup_42163") as IRefField;
							if (talkGroupRef.SelRecord != null)
								talkGroupId = (talkGroupRef.SelRecord.GetField("TrkPerTalkgroupTalkgroup_A9274") as IIntegerField).Value.ToString("X4", CultureInfo.InvariantCulture);
							else
								talkGroupId = ConvertTalkgroup(talkGroup.Value);
						}
						else
						{
							talkGroupId = ConvertTalkgroup(talkGroup.Value);
						}

						chanSection.Add(new DvrsElementItem("Field", "Talkgroup ID", talkGroupId));

						var msuSysPTTLocalMode = persRef.SelRecord.GetField("DVRSProfGeneralMSUSysPTTInLocalMode_A41803") as IBoolField;
						// Same version rule as the conventional branch, and the Outbound-then-MSU
						// field order is kept.
						if (codeplugMajorVersion >= 13)
						{
							//system repeat
							var outboundSystemRepeatInLocalMode = persRef.SelRecord.GetField("DVRSProfGeneralOutSysRepLocalMode_A41804") as IBoolField;
							chanSection.Add(new DvrsElementItem("Field", "Outbound System Repeat in Local Mode", outboundSystemRepeatInLocalMode.Value.ToString()));
						}
						chanSection.Add(new DvrsElementItem("Field", "MSU System PTT in Local Mode", msuSysPTTLocalMode.Value.ToString()));

						//Frequency band
						IRefField systemRef = null;
						if (persField.CurReferSetType == "ASTRO25TrunkingPersonality")
							systemRef = persField.SelRecord.GetField("TrkPerGeneralSystem_A9237") as IRefField;
						else
							systemRef = persField.SelRecord.GetField("TrkPerGeneralSystem_A9237") as IRefField;
						// The band comes from the system referenced by the personality's general
						// system field.
						ConstraintUtility.FrequencyBand band = GetTrkChannelBand(systemRef, doc);
						chanSection.Add(new DvrsElementItem("Field", "Frequency Band", FrequencyBandStr[(int)band]));
					}
				}

				//add zone only if a channel has associated dvrs profile
				if (dvrsUsedZone)
					root.Add(zoneNode);
			}
			return root;
		}


		/// <summary>
		/// Recursively turns a DvrsElementItem and its ChildList into XmlElements created by doc.
		/// It copies AttrValue into a Name attribute and ElementValue into text only when they are
		/// non-null. Children keep list order, and a null ChildList gives a leaf element.
		/// </summary>
		private XmlElement ExportElement(XmlDocument doc, DvrsElementItem root)
		{
			XmlElement element = doc.CreateElement(root.ElementName);

			if (root.AttrValue != null)
			{
				element.SetAttribute("Name", root.AttrValue);
			}

			if (root.ElementValue != null)
			{
				element.InnerText = root.ElementValue;
			}

			if (root.ChildList != null)
			{
				foreach (DvrsElementItem child in root.ChildList)
				{
					element.AppendChild(this.ExportElement(doc, child));
				}
			}

			return element;
		}

		/// <summary>
		/// Each Convert method looks up its argument in RFResources with the "en" culture, so
		/// exported text is English whatever the UI culture. ResourceManager.GetString returns null
		/// for a key it doesn't find, and ExportElement then writes that element with no text.
		/// </summary>
		private string ConvertDispMenuLanguage(string resID)
		{
			CultureInfo culture = new CultureInfo("en");
			return RFResourceRepository.RFResources.ResourceManager.GetString(resID, culture);
		}

		private string ConvertTransmitPowerLevelsBandSplitOverride(string resID)
		{
			CultureInfo culture = new CultureInfo("en");
			return RFResourceRepository.RFResources.ResourceManager.GetString(resID, culture);
		}

		private string ConvertRxVoiceSignalType(string resID)
		{
			CultureInfo culture = new CultureInfo("en");
			return RFResourceRepository.RFResources.ResourceManager.GetString(resID, culture);
		}

		private string ConvertSignalingSignalingType(string resID)
		{
			CultureInfo culture = new CultureInfo("en");
			return RFResourceRepository.RFResources.ResourceManager.GetString(resID, culture);
		}
		private string ConvertTxVoiceSignalType(string resID)
		{
			CultureInfo culture = new CultureInfo("en");
			return RFResourceRepository.RFResources.ResourceManager.GetString(resID, culture);
		}

		/// <summary>
		/// Here the key is the talkgroup field's raw value rather than a list key.
		/// </summary>
		private string ConvertTalkgroup(string value)
		{
			CultureInfo culture = new CultureInfo("en");
			return RFResourceRepository.RFResources.ResourceManager.GetString(value, culture);
		}

		/// <summary>
		/// Called with the literal keys "ID_CNV" or "ID_TRK".
		/// </summary>
		private string ConvertChannelType(string resID)
		{
			CultureInfo culture = new CultureInfo("en");
			return RFResourceRepository.RFResources.ResourceManager.GetString(resID, culture);
		}

		/// <summary>
		/// Called with "ID_ASTRO25" or "ID_II".
		/// </summary>
		private string ConvertProtocolType(string resID)
		{
			CultureInfo culture = new CultureInfo("en");
			return RFResourceRepository.RFResources.ResourceManager.GetString(resID, culture);
		}

		/// <summary>
		/// Classifies a conventional channel that has separate receive and transmit frequencies.
		/// Checks run in the order VHF, UHF, 700, 800, 900, each needing both frequencies in range
		/// plus radio support; 700 and 800 both use Is7800MHzSupported. The first match wins, and
		/// anything else is MultiBand. The UHF branch is entered on the receive frequency alone,
		/// and then each direction is classified on its own.
		/// </summary>
		private ConstraintUtility.FrequencyBand GetCnvChannelBand(decimal rxFrequency, decimal txFrequency, IBLDocument doc)
		{
			ConstraintUtility.FrequencyBand band;
			IRecord radWideRadioOption = doc.Root.GetRecSetOfTopLevel("RadioWide")[0];
			IRecord radioOptionRecord = doc.Root.GetRadioIdentityModelOptionRecord("VirtualRadioOptions");
			IRecord radioModelRecord = doc.Root.GetRadioIdentityModelOptionRecord("VirtualRadioModel");
			IRecord radioModelOptionsRecord = doc.Root.GetRadioIdentityModelOptionRecord("Radios");
			// VHF also needs IsVHFSupported to pass on the options, model and radios records
			// together.
			if (ConstraintUtility.IsVHFRxFrequency(rxFrequency, radWideRadioOption) && ConstraintUtility.IsVHFTxFrequency(txFrequency, radWideRadioOption) && ConstraintUtility.IsVHFSupported(radioOptionRecord, radioModelRecord, radioModelOptionsRecord))
				band = ConstraintUtility.FrequencyBand.VHF;
			else if (ConstraintUtility.IsUHF1RxFrequency(rxFrequency, radWideRadioOption) || ConstraintUtility.IsUHF2RxFrequency(rxFrequency, radWideRadioOption))
			{
				bool isUHF1RxFrequency = false;
				bool isUHF2RxFrequency = false;
				bool isUHF1TxFrequency = false;
				bool isUHF2TxFrequency = false;

				IListField field = radWideRadioOption.GetField("RadWideTransmitPowerLevelsBandSplitOverride_A41064") as IListField;

				// A frequency in both UHF ranges is settled by the band split override, if that
				// range is supported. Otherwise the later checks try UHF1, then UHF2, on range and
				// support alone. A frequency matching neither sets no flag.
				if (field.Value == ASTRO.RadioFeatures.Consts.RadWideTransmitPowerLevelsBandSplitOverride_A41064_Lov.ID_UHFR1.Key
					&& ConstraintUtility.IsUHF1RxFrequency(rxFrequency, radWideRadioOption) && ConstraintUtility.IsUHF2RxFrequency(rxFrequency, radWideRadioOption)
					&& ConstraintUtility.IsUHF1Supported(null, radioOptionRecord))
				{
					isUHF1RxFrequency = true;
				}
				else if (field.Value == ASTRO.RadioFeatures.Consts.RadWideTransmitPowerLevelsBandSplitOverride_A41064_Lov.ID_UHFR2.Key
					&& ConstraintUtility.IsUHF1RxFrequency(rxFrequency, radWideRadioOption) && ConstraintUtility.IsUHF2RxFrequency(rxFrequency, radWideRadioOption)
					&& ConstraintUtility.IsUHF2Supported(null, radioOptionRecord))
				{
					isUHF2RxFrequency = true;
				}
				else if (ConstraintUtility.IsUHF1RxFrequency(rxFrequency, radWideRadioOption) && ConstraintUtility.IsUHF1Supported(null, radioOptionRecord))
				{
					isUHF1RxFrequency = true;
				}
				else if (ConstraintUtility.IsUHF2RxFrequency(rxFrequency, radWideRadioOption) && ConstraintUtility.IsUHF2Supported(null, radioOptionRecord))
				{
					isUHF2RxFrequency = true;
				}

				if (field.Value == ASTRO.RadioFeatures.Consts.RadWideTransmitPowerLevelsBandSplitOverride_A41064_Lov.ID_UHFR1.Key
					&& ConstraintUtility.IsUHF1TxFrequency(txFrequency, radWideRadioOption) && ConstraintUtility.IsUHF2TxFrequency(txFrequency, radWideRadioOption)
					&& ConstraintUtility.IsUHF1Supported(null, radioOptionRecord))
				{
					isUHF1TxFrequency = true;
				}
				else if (field.Value == ASTRO.RadioFeatures.Consts.RadWideTransmitPowerLevelsBandSplitOverride_A41064_Lov.ID_UHFR2.Key
					&& ConstraintUtility.IsUHF1TxFrequency(txFrequency, radWideRadioOption) && ConstraintUtility.IsUHF2TxFrequency(txFrequency, radWideRadioOption)
					&& ConstraintUtility.IsUHF2Supported(null, radioOptionRecord))
				{
					isUHF2TxFrequency = true;
				}
				else if (ConstraintUtility.IsUHF1TxFrequency(txFrequency, radWideRadioOption) && ConstraintUtility.IsUHF1Supported(null, radioOptionRecord))
				{
					isUHF1TxFrequency = true;
				}
				else if (ConstraintUtility.IsUHF2TxFrequency(txFrequency, radWideRadioOption) && ConstraintUtility.IsUHF2Supported(null, radioOptionRecord))
				{
					isUHF2TxFrequency = true;
				}

				// Both directions must land in the same UHF range. For example, an Rx in the
				// overlap with override UHFR1 gives Rx UHF1; a Tx only in the UHF2 range gives Tx
				// UHF2, so the result is MultiBand.
				if (isUHF1RxFrequency && isUHF1TxFrequency)
					band = ConstraintUtility.FrequencyBand.UHF1;
				else if (isUHF2RxFrequency && isUHF2TxFrequency)
					band = ConstraintUtility.FrequencyBand.UHF2;
				else
					band = ConstraintUtility.FrequencyBand.MultiBand;
			}
			else if (ConstraintUtility.Is700MHzRxFrequency(rxFrequency, radWideRadioOption) && ConstraintUtility.Is700MHzTxFrequency(txFrequency, radWideRadioOption) && ConstraintUtility.Is7800MHzSupported(null, radioOptionRecord))
				band = ConstraintUtility.FrequencyBand.Band700;
			else if (ConstraintUtility.Is800MHzRxFrequency(rxFrequency, radWideRadioOption) && ConstraintUtility.Is800MHzTxFrequency(txFrequency, radWideRadioOption) && ConstraintUtility.Is7800MHzSupported(null, radioOptionRecord))
				band = ConstraintUtility.FrequencyBand.Band800;
			else if (ConstraintUtility.Is900MHzRxFrequency(rxFrequency, radWideRadioOption) && ConstraintUtility.Is900MHzTxFrequency(txFrequency, radWideRadioOption) && ConstraintUtility.Is900MHzSupported(null, radioOptionRecord))
				band = ConstraintUtility.FrequencyBand.Band900;
			else
				band = ConstraintUtility.FrequencyBand.MultiBand;

			return band;
		}

		/// <summary>
		/// Receive-only variant with the same order and rules as the two-frequency overload, but
		/// using only rxFrequency. The override still settles frequencies in the UHF overlap, and
		/// MultiBand results when no supported range matches.
		/// </summary>
		private ConstraintUtility.FrequencyBand GetCnvChannelBand(decimal rxFrequency, IBLDocument doc)
		{
			ConstraintUtility.FrequencyBand band;
			IRecord radWideRadioOption = doc.Root.GetRecSetOfTopLevel("RadioWide")[0];
			IRecord radioOptionRecord = doc.Root.GetRadioIdentityModelOptionRecord("VirtualRadioOptions");
			IRecord radioModelRecord = doc.Root.GetRadioIdentityModelOptionRecord("VirtualRadioModel");
			IRecord radioModelOptionsRecord = doc.Root.GetRadioIdentityModelOptionRecord("Radios");
			// Read once up front, but used only in the UHF branch.
			IListField field = radWideRadioOption.GetField("RadWideTransmitPowerLevelsBandSplitOverride_A41064") as IListField;

			if (ConstraintUtility.IsVHFRxFrequency(rxFrequency, radWideRadioOption) && ConstraintUtility.IsVHFSupported(radioOptionRecord, radioModelRecord, radioModelOptionsRecord))
				band = ConstraintUtility.FrequencyBand.VHF;
			else if (ConstraintUtility.IsUHF1RxFrequency(rxFrequency, radWideRadioOption) || ConstraintUtility.IsUHF2RxFrequency(rxFrequency, radWideRadioOption))
			{
				// For example, an Rx in both ranges with override UHFR2 and UHF2 supported gives
				// UHF2. If UHF2 is not supported, the later checks fall to UHF1 when that range
				// matches and is supported.
				if (field.Value == ASTRO.RadioFeatures.Consts.RadWideTransmitPowerLevelsBandSplitOverride_A41064_Lov.ID_UHFR1.Key
					&& ConstraintUtility.IsUHF1RxFrequency(rxFrequency, radWideRadioOption) && ConstraintUtility.IsUHF2RxFrequency(rxFrequency, radWideRadioOption)
					&& ConstraintUtility.IsUHF1Supported(null, radioOptionRecord))
				{
					band = ConstraintUtility.FrequencyBand.UHF1;
				}
				else if (field.Value == ASTRO.RadioFeatures.Consts.RadWideTransmitPowerLevelsBandSplitOverride_A41064_Lov.ID_UHFR2.Key
					&& ConstraintUtility.IsUHF1RxFrequency(rxFrequency, radWideRadioOption) && ConstraintUtility.IsUHF2RxFrequency(rxFrequency, radWideRadioOption)
					&& ConstraintUtility.IsUHF2Supported(null, radioOptionRecord))
				{
					band = ConstraintUtility.FrequencyBand.UHF2;
				}
				else if (ConstraintUtility.IsUHF1RxFrequency(rxFrequency, radWideRadioOption) && ConstraintUtility.IsUHF1Supported(null, radioOptionRecord))
				{
					band = ConstraintUtility.FrequencyBand.UHF1;
				}
				else if (ConstraintUtility.IsUHF2RxFrequency(rxFrequency, radWideRadioOption) && ConstraintUtility.IsUHF2Supported(null, radioOptionRecord))
				{
					band = ConstraintUtility.FrequencyBand.UHF2;
				}
				else
					band = ConstraintUtility.FrequencyBand.MultiBand;
			}
			else if (ConstraintUtility.Is700MHzRxFrequency(rxFrequency, radWideRadioOption) && ConstraintUtility.Is7800MHzSupported(null, radioOptionRecord))
				band = ConstraintUtility.FrequencyBand.Band700;
			else if (ConstraintUtility.Is800MHzRxFrequency(rxFrequency, radWideRadioOption) && ConstraintUtility.Is7800MHzSupported(null, radioOptionRecord))
				band = ConstraintUtility.FrequencyBand.Band800;
			else if (ConstraintUtility.Is900MHzRxFrequency(rxFrequency, radWideRadioOption) && ConstraintUtility.Is900MHzSupported(null, radioOptionRecord))
				band = ConstraintUtility.FrequencyBand.Band900;
			else
				band = ConstraintUtility.FrequencyBand.MultiBand;

			return band;
		}

		/// <summary>
		/// Gets the trunk channel (Common Type II or ASTRO System) band
		/// </summary>
		/// <param name="refSystem">the system ref field</param>
		/// <param name="doc">the document</param>
		/// <returns>trunk channel band</returns>
		private ConstraintUtility.FrequencyBand GetTrkChannelBand(IRefField refSystem, IBLDocument doc)
		{
			// Starts at MultiBand, which is what every path returns when nothing matches.
			var band = ConstraintUtility.FrequencyBand.MultiBand;
			IRecord radioOptionRecord = doc.Root.GetRadioIdentityModelOptionRecord("VirtualRadioOptions");
			IRecord radioModelRecord = doc.Root.GetRadioIdentityModelOptionRecord("VirtualRadioModel");
			IRecord modelIdRecord = doc.Root.GetRadioIdentityModelOptionRecord("Radios");

			//RadWideTransmitPowerLevelsBandSplitOverride_A41064
			IRecord radWideRadioOption = doc.Root.GetRecSetOfTopLevel("RadioWide")[0];
			// For Type II systems the band is read directly from the frequency band list on the
			// system's fixed network equipment record, and the 700/800 choice maps to Band800. A
			// system or equipment record that selects nothing, an unsupported band or an unlisted
			// value leaves MultiBand.
			if (refSystem.CurReferSetType == "CommonTypeIITrunkingSystem")
			{
				if (refSystem.SelRecord != null)
				{
					IRefField trk2System = refSystem.SelRecord.GetField("TrkSysFixedNetworkEquipment_42165") as IRefField;
					if (trk2System.SelRecord != null)
					{
						IListField field = trk2System.SelRecord.GetField("TrkSysGeneralTypeIIFrequencyBand_A12491") as IListField;
						if (field.Value == ASTRO.RadioFeatures.Consts.TrkSysGeneralTypeIIFrequencyBand_A12491_Lov.ID_P_700800MHZ.Key
							&& ConstraintUtility.Is7800MHzSupported(null, radioOptionRecord))
							band = ConstraintUtility.FrequencyBand.Band800;
						else if (field.Value == ASTRO.RadioFeatures.Consts.TrkSysGeneralTypeIIFrequencyBand_A12491_Lov.ID_VHF.Key
							&& ConstraintUtility.IsVHFSupported(radioOptionRecord, radioModelRecord, modelIdRecord))
							band = ConstraintUtility.FrequencyBand.VHF;
						else if (field.Value == ASTRO.RadioFeatures.Consts.TrkSysGeneralTypeIIFrequencyBand_A12491_Lov.ID_UHF1.Key
							&& ConstraintUtility.IsUHF1Supported(null, radioOptionRecord))
							band = ConstraintUtility.FrequencyBand.UHF1;
						else if (field.Value == ASTRO.RadioFeatures.Consts.TrkSysGeneralTypeIIFrequencyBand_A12491_Lov.ID_UHF2.Key
							&& ConstraintUtility.IsUHF2Supported(null, radioOptionRecord))
							band = ConstraintUtility.FrequencyBand.UHF2;
						else if (field.Value == ASTRO.RadioFeatures.Consts.TrkSysGeneralTypeIIFrequencyBand_A12491_Lov.ID_P_900MHZ.Key
							&& ConstraintUtility.Is900MHzSupported(null, radioOptionRecord))
							band = ConstraintUtility.FrequencyBand.Band900;
					}
				}
			}
			else
			{
				// Any other set type reads the ASTRO25FNEChannelID records of the referenced
				// equipment record.
				IRecSet channelIds = (refSystem.SelRecord.GetField("TrkSysFixedNetworkEquipment_42165") as IRefField).SelRecord.GetChild("ASTRO25FNEChannelID") as IRecSet;
				// When the radio supports both UHF ranges, a first pass picks UHF1 or UHF2 with
				// the help of the band split override, and the second pass skips its own UHF
				// checks.
				bool UHF1_2Supported = ConstraintUtility.IsUHF1Supported(null, radioOptionRecord) && ConstraintUtility.IsUHF2Supported(null, radioOptionRecord);
				if (UHF1_2Supported)
				{
					// The counts are flags set to 1, not incremented, so their sum is the number
					// of distinct ranges seen rather than the number of records.
					int countSplitUHF1 = 0;
					int countSplitUHF2 = 0;
					int countMultiBand = 0;
					foreach (IRecord record in channelIds)
					{
						if ((record.GetField("TrkSysASTRO25ChannelIDIdentifierEnable_A8222") as IBoolField).Value)
						{
							IListField field = radWideRadioOption.GetField("RadWideTransmitPowerLevelsBandSplitOverride_A41064") as IListField;
							decimal baseFrequency = (record.GetField("TrkSysASTRO25ChannelIDBaseFrequencyMHz_A7546") as IDecimalField).Value;
							decimal spacing = (record.GetField("TrkSysASTRO25ChannelIDChannelSpacingkHz_A7660") as IDecimalField).Value;
							// Only enabled channel IDs count. A record counts for UHF2 when the
							// override is UHFR2 and it is next to the UHF2 range, or when it is
							// next to UHF2 without UHF1; UHF1 mirrors this.
							if ((field.Value == ASTRO.RadioFeatures.Consts.RadWideTransmitPowerLevelsBandSplitOverride_A41064_Lov.ID_UHFR2.Key
								&& ConstraintUtility.IsNextToUHF2RxFrequency(baseFrequency, spacing, radWideRadioOption)) || ConstraintUtility.IsNextToUHF2RxFrequencyWithoutUHF1(baseFrequency, spacing, radWideRadioOption))
							{
								countSplitUHF2 = 1;
							}
							if ((field.Value == ASTRO.RadioFeatures.Consts.RadWideTransmitPowerLevelsBandSplitOverride_A41064_Lov.ID_UHFR1.Key
								&& ConstraintUtility.IsNextToUHF1RxFrequency(baseFrequency, spacing, radWideRadioOption)) || ConstraintUtility.IsNextToUHF1RxFrequencyWithoutUHF2(baseFrequency, spacing, radWideRadioOption))
							{
								countSplitUHF1 = 1;
							}
						}
					}
					// Finding both UHF ranges returns MultiBand at once. Otherwise one range sets
					// the band, and none leaves MultiBand.
					if ((countSplitUHF1 + countSplitUHF2 + countMultiBand) >= 2)
					{
						band = ConstraintUtility.FrequencyBand.MultiBand;
						return band;
					}
					else if (countSplitUHF1 == 1)
						band = ConstraintUtility.FrequencyBand.UHF1;
					else if (countSplitUHF2 == 1)
						band = ConstraintUtility.FrequencyBand.UHF2;

					//stop here unless the radio model is Freon
					if (!ASTRO.RadioFeatures.Utility.UtilityMack.IsFreon(doc.Root.GetRecSetOfTopLevel("VirtualRadioModel")[0]))
						return band;
				}

				// Second pass, reached when both UHF ranges are not supported or when IsFreon
				// returns true. Its UHF flags start from the first pass result.
				int countVHF = 0;
				int countUHF1 = (band == ConstraintUtility.FrequencyBand.UHF1) ? 1 : 0;
				int countUHF2 = (band == ConstraintUtility.FrequencyBand.UHF2) ? 1 : 0;
				int count700 = 0;
				int count800 = 0;
				int count900 = 0;
				// Each enabled channel ID sets one flag for every supported range that its base
				// frequency and spacing lie next to.
				foreach (IRecord record in channelIds)
				{
					if ((record.GetField("TrkSysASTRO25ChannelIDIdentifierEnable_A8222") as IBoolField).Value)
					{
						IDecimalField baseFrequency = record.GetField("TrkSysASTRO25ChannelIDBaseFrequencyMHz_A7546") as IDecimalField;
						IDecimalField spacing = record.GetField("TrkSysASTRO25ChannelIDChannelSpacingkHz_A7660") as IDecimalField;
						if (ConstraintUtility.IsNextToVHFRxFrequency(baseFrequency.Value, spacing.Value, radWideRadioOption)
							&& ConstraintUtility.IsVHFSupported(radioOptionRecord, radioModelRecord, modelIdRecord))
							countVHF = 1;
						if (!UHF1_2Supported && ConstraintUtility.IsNextToUHF1RxFrequency(baseFrequency.Value, spacing.Value, radWideRadioOption) && ConstraintUtility.IsUHF1Supported(null, radioOptionRecord))
							countUHF1 = 1;
						if (!UHF1_2Supported && ConstraintUtility.IsNextToUHF2RxFrequency(baseFrequency.Value, spacing.Value, radWideRadioOption) && ConstraintUtility.IsUHF2Supported(null, radioOptionRecord))
							countUHF2 = 1;
						if (ConstraintUtility.IsNextTo700MHzRxFrequency(baseFrequency.Value, spacing.Value, radWideRadioOption) && ConstraintUtility.Is7800MHzSupported(null, radioOptionRecord))
							count700 = 1;
						if (ConstraintUtility.IsNextTo800MHzRxFrequency(baseFrequency.Value, spacing.Value, radWideRadioOption) && ConstraintUtility.Is7800MHzSupported(null, radioOptionRecord))
							count800 = 1;
						if (ConstraintUtility.IsNextTo900MHzRxFrequency(baseFrequency.Value, spacing.Value, radWideRadioOption) && ConstraintUtility.Is900MHzSupported(null, radioOptionRecord))
							count900 = 1;
					}
				}
				// Two or more distinct ranges give MultiBand; e.g. one ID next to 700 and another
				// next to 800, with support, set two flags for a sum of 2. A single flag picks its
				// band in the listed order, and no flags leave band unchanged.
				if ((countVHF + countUHF1 + countUHF2 + count700 + count800 + count900) >= 2)
					band = ConstraintUtility.FrequencyBand.MultiBand;
				else if (countVHF == 1)
					band = ConstraintUtility.FrequencyBand.VHF;
				else if (countUHF1 == 1)
					band = ConstraintUtility.FrequencyBand.UHF1;
				else if (countUHF2 == 1)
					band = ConstraintUtility.FrequencyBand.UHF2;
				else if (count700 == 1)
					band = ConstraintUtility.FrequencyBand.Band700;
				else if (count800 == 1)
					band = ConstraintUtility.FrequencyBand.Band800;
				else if (count900 == 1)
					band = ConstraintUtility.FrequencyBand.Band900;

			}

			// Type II results and single-range ASTRO 25 results both leave here; only the both-UHF
			// case returns earlier.
			return band;
		}


		#endregion Private Method
	}

}
