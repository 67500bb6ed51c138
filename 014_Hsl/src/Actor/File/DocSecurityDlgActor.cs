/*
 * Connects the document security dialog to the engine through a converter that carries a single
 * integer: the engine's EncryptType becomes the dialog's UpdateLink entry, and back again.
 */
using Talretec.Controls;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;
using Talretec.Office.Dlg.Rtf_Dlg;

namespace Hsl.Actor.File
{
	class DocSecurityDlgActor : HslDlgActor
	{
		protected override IParameterSetConverter OnCreateParameterSetConverter()
		{
			return new DocSecurityDlgParameterSetConvert(0, SetId);
		}

		/// <summary>
		/// Keeps the two set ids only to create each fresh result set.
		/// </summary>
		private class DocSecurityDlgParameterSetConvert : IParameterSetConverter
		{
			private int dlgSetId, engineSetId;

			public DocSecurityDlgParameterSetConvert(int dlgSetId, int engineSetId)
			{
				this.dlgSetId = dlgSetId;
				this.engineSetId = engineSetId;
			}

			/// <summary>
			/// A missing source entry yields an empty set holding only its id, in either direction.
			/// </summary>
			public TalretecParameterSet ToDlgSet(TalretecParameterSet engineSet)
			{
				TalretecParameterSet returnSet = new TalretecParameterSet(dlgSetId);
				if (returnSet != null)
				{
					if (engineSet.ItemExist(TalretecParameterSetModule.Const.D.EncryptType))
						returnSet.SetInt(D.UpdateLink, (int)engineSet.GetInt(TalretecParameterSetModule.Const.D.EncryptType));
				}
				return returnSet;
			}

			public TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet)
			{
				TalretecParameterSet engineSet = new TalretecParameterSet(engineSetId);
				if (engineSet != null)
				{
					if (dlgSet.ItemExist(D.UpdateLink))
						engineSet.SetInt(TalretecParameterSetModule.Const.D.EncryptType, (int)dlgSet.GetInt(D.UpdateLink));
				}
				return engineSet;
			}
		}
	}
}
