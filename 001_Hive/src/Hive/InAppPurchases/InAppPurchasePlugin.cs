/*
 * Wraps the in-app purchase settings as a host plugin. It declares the two purchase join points,
 * declares no locked join points, and passes the settings to InAppPurchases.Run when the host runs
 * it.
 */
using System.Collections.Generic;
using Hive.AopParadigm;
using Hive.InAppPurchases;
using Hive.InAppPurchases.Aop.JoinPoints;
using Assets.Plugins.Hive.InAppPurchases.Scripts.Aop.JoinPoints;

namespace Hive.InAppPurchases
{
    internal class InAppPurchasePlugin : IHivePlugin, IAopJoinPointsDeclarator
    {
        private readonly InAppPurchasesExtension _settings;

        public InAppPurchasePlugin(InAppPurchasesExtension settings)
        {
            _settings = settings;
        }

    	public string Name
    	{
    		get
    		{
    			return "InAppPurchase";
    		}
    	}

        public IEnumerable<IAopJoinPointDefinition> GetAopJoinPoints()
        {
            return new IAopJoinPointDefinition[] { new OnBillingProductPurchaseJPD(), new OnBillingProductReasonablePurchaseJPD() };
        }

        public IEnumerable<IAopJoinPointDefinition> GetAopLockedJoinPoints()
        {
            return new List<IAopJoinPointDefinition>();
        }

    	public void Run()
    	{
    		InAppPurchases.Run(_settings);
    	}
    }
}
