/*
 * Runs one in-app purchase for Sku on a worker thread and passes the outcome back to the caller's
 * thread by polling. Set Sku, IdCoins and the two callbacks before Start, since Run reads Sku on
 * the worker. The worker sets IsRunCallback when the purchase succeeds, and sets IsDone when it
 * finishes either way; both flags go through a shared lock. Calling Update each frame runs
 * PurchaseCallbackAction with IdCoins and OnFinishAction, and returns true once the job is done.
 */
using UnityEngine;
using System.Threading;
using Assets.Scripts.GSsdk;
using System;

namespace Assets.Scripts.Threads
{
	public class GSPaymentJob
	{
		private bool isDone;

		private Thread thread;
		private object handle = new object();
		private bool isrunCallback;

		public int IdCoins { private get; set; }
		public Action<int> PurchaseCallbackAction { private get; set; }
		public Action OnFinishAction { private get; set; } 

		public string Sku { private get; set; }

		public bool IsRunCallback
		{
			get { bool result;

				lock(this.handle)
				{
					result = this.isrunCallback;
				}

				return result;
			}

			set {
				lock(this.handle)
				{
					this.isrunCallback = value;
				}
			}
		}

		public bool IsDone
		{
			get { 
				bool result;
				lock(this.handle)
				{
					result = this.isDone;
				}
				
				return result;
			}
			set {
				lock(this.handle)
				{
					this.isDone = value;
				}
			}
		}

		public virtual void Start() 
		{
			this.thread = new Thread(this.Run);
			this.thread.Start();

			// Start returns only after the worker has begun, so an Abort straight after Start acts
			// on a started thread.
			while(this.thread.ThreadState == ThreadState.Unstarted) {}
			Thread.Sleep(1);
		}
		
		public virtual void Abort() 
		{
			// If the worker is stopped before IsDone is set, Update keeps returning false.
			this.thread.Abort();
		}

		public bool Update() 
		{
			if(isrunCallback && PurchaseCallbackAction != null)
			{
				this.UnityCallback(PurchaseCallbackAction);
			}
			if(this.IsDone)
			{
				if(OnFinishAction != null)
				{
					this.OnFinished();
				}
				return true;
			}
			return false;
		}

		private void Run()
		{
				if(InitAppPurchase(Sku))
				{
					IsRunCallback = true;
				}
				this.IsDone = true;
		}

		protected bool InitAppPurchase(string sku)
		{
			
			GSGroupSdk.InAppPurchase purchase = GsSdk.InitAppPurchase(sku);
			// Only a "success" status records the purchase as consumable with its id and receipt;
			// any other status returns false without recording it.
			if(purchase.status.Equals("success"))
			{
				GsSdk.SetConsumablePurchase(purchase.id, purchase.receipt);
				return true;
			}
			return false;
		}

		protected void OnFinished() 
		{
			this.OnFinishAction();
		}

		protected void UnityCallback (Action<int> addCoins) 
		{
			addCoins(IdCoins);
		}
	}
}
