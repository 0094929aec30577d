/*
 * Dialog context that carries a BonusInfo. After the base initialization it finds the BonusView
 * inside the dialog content, assigns the bonus and refreshes it. Content without a BonusView gets
 * only the base initialization.
 */
using Project.Bonuses;
using Project.Bonuses.Views;
using UnityEngine;

namespace Project.Dialogs
{
	//Класс с информацией о бонусе, который отображается в диалоговом окне
	public class BonusDialogContext : DialogContext
	{
		public BonusDialogContext( BonusInfo bonus )
		{
			Bonus = bonus;
		}

		public BonusInfo Bonus
		{
			get; private set;
		}

		public override void InitDialog(GameObject content)
		{
			base.InitDialog(content);
			//----------------------------
			BonusView bonusView = BonusView.GetView(content);
			//----------------------------
			if ( bonusView != null )
			{
				// The bonus is assigned before UpdateView so the view renders this bonus rather
				// than a previous one.
				bonusView.Bonus = Bonus;
				bonusView.UpdateView();
			}
			//----------------------------
		}
	}
}
