/*
 * Before a memo is inserted, writes the Netffice account name into the memo's recipient item when
 * a drive session is found. An e-mail-style name is shortened to its user part.
 */
using System.Net.Mail;
using Talretec.Controls;
using Hsl.Define;
using TalretecParameterSetModule;
using TalretecOfficeModule;

namespace Hsl.Actor.Tool
{
    /// <summary>
    /// 삽입 기능의 메모(Hsl.Define.HslActionType.ACTION_INSERT_MEMO)에 대한 액터
    /// </summary>
	internal class InsertMemoActor : HslActor
	{
		protected override int OnModify(ref TalretecParameterSet set)
		{
			var proxy = new NetfficeUtilProxy();
			// Without a usable proxy, the set is left untouched and the action still succeeds.
			if (proxy.IsUsable() == false)
				return (int) HslActionReturnType.ACTION_RETURN_SUCCESS;

			var isEnableNetIntro = proxy.FindSessionByNetfficeDriveUrl();
			if (isEnableNetIntro == true)
			{
				var accountName = proxy.GetAccountName();
				if (string.IsNullOrEmpty(accountName) == false)
				{
					// SFW이면서 Exchange 계정의 경우 이메일 포맷일 수 있다. 이럴 경우에는 항상 아이디만 보이게 한다.
					try
					{
						var mailAddress = new MailAddress(accountName);
						// Only a bare address is shortened, e.g. "kim@host" becomes "kim". A
						// display-name form such as "Kim <kim@host>" has an Address that differs
						// from the input and is kept whole, and an unparsable name throws and is
						// kept as is.
						if (mailAddress.Address == accountName &&
						    string.IsNullOrEmpty(mailAddress.User) == false)
							accountName = mailAddress.User;
					}
					catch
					{
						
					}

					// The recipient is filled only if the caller's set already carries a recipient
					// sub-set; none is created here.
					if (set.ItemExist(HslDef.MemoItem.MEMO_ITEM_RECEIPIENT))
					{
						var innerSet = set.GetItemSet(HslDef.MemoItem.MEMO_ITEM_RECEIPIENT);
						if (innerSet != null)
						{
							innerSet.SetString(HslDef.PersonItem.PERSON_ITEM_NAME, accountName);
							innerSet.SetString(HslDef.PersonItem.PERSON_ITEM_EMAIL_ADDRESS, accountName.Substring(0, 1));
						}
					}
				}
			}

			return (int)HslActionReturnType.ACTION_RETURN_SUCCESS;
		}
	}
}
