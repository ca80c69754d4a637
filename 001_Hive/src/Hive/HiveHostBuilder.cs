/*
 * Collects the host's plugins, join point definitions, aspects, storages and file definitions,
 * including those that plugins declare. BuildAndRun registers them, starts the foundation's native
 * side, runs every plugin in the order added and then launches the app.
 */
using System;
using System.Collections.Generic;
using Hive.AopParadigm;
using Hive.Impl.AopParadigm.JoinPoints.Ads;
using Hive.Impl.AopParadigm.JoinPoints.Foundation;
using Hive.IO.Storages;

namespace Hive
{
    internal class HiveHostBuilder : IHiveHostBuilder
    {
        private readonly List<IHivePlugin> _plugins = new List<IHivePlugin>();
        private readonly List<IAopJoinPointDefinition> _joinPoints = new List<IAopJoinPointDefinition>();
        /// <summary>
        /// These definitions are locked from the start. AOP.Register keeps them and ignores any
        /// plain definition with the same id. A later locked definition with one of these ids is
        /// also ignored, because the first locked one wins.
        /// </summary>
        private readonly List<IAopJoinPointDefinition> _lockedJoinPoints = new List<IAopJoinPointDefinition>
        {
            new OnAppLaunchJPD(), new OnAppPauseJPD(), new OnAppResumeJPD(), new OnAppQuitJPD(),
            new OnSeanceStartJPD(), new OnSeancePauseJPD(), new OnSeanceResumeJPD(), new OnSeanceCompleteJPD(),
            new OnAdsShowJPD(),
        };
        private readonly List<IAopAspect> _aspects = new List<IAopAspect>();
        private readonly List<IStorage> _storages = new List<IStorage>();
        private readonly List<IStorageFileDefinition> _fileDefinitions = new List<IStorageFileDefinition>();

        /// <summary>
        /// Join points and storages that a plugin declares are added here, at the moment the plugin
        /// is added, so they are in place before BuildAndRun registers everything.
        /// </summary>
        public IHiveHostBuilder AddPlugin(IHivePlugin plugin)
        {
            _plugins.Add(plugin);

            var joinPointsDeclarator = plugin as IAopJoinPointsDeclarator;
            if (joinPointsDeclarator != null)
            {
                AddAopJoinPoints(joinPointsDeclarator.GetAopJoinPoints());
                AddAopLockedJoinPoints(joinPointsDeclarator.GetAopLockedJoinPoints());
            }

            var storageDeclarator = plugin as IStorageDeclarator;
            if (storageDeclarator != null)
            {
                AddStorages(storageDeclarator.GetStorages());
                AddStorageFileDefinitions(storageDeclarator.GetStorageFileDefinitions());
            }

            return this;
        }

        public IHiveHostBuilder Include(Action<IHiveHostBuilder> action)
        {
            action(this);

            return this;
        }

        /// <summary>
        /// The predicate is checked once, in this call, against the builder as it stands now.
        /// Plugins added later do not make it run again.
        /// </summary>
        public IHiveHostBuilder Include(Predicate<IHiveHostBuilder> predicate, Action<IHiveHostBuilder> action)
        {
            if (predicate(this))
            {
                action(this);
            }

            return this;
        }

        public IHiveHostBuilder AddAopJoinPoints(params IAopJoinPointDefinition[] joinPointDefinitions)
        {
            // The cast selects the IEnumerable overload; without it, the array would match this
            // params overload again and the method would call itself.
            return AddAopJoinPoints((IEnumerable<IAopJoinPointDefinition>)joinPointDefinitions);
        }

        public IHiveHostBuilder AddAopJoinPoints(IEnumerable<IAopJoinPointDefinition> joinPointDefinitions)
        {
            // AddRange reads the whole sequence now, so a lazy sequence is enumerated once, here.
            // A null sequence throws.
            _joinPoints.AddRange(joinPointDefinitions);

            return this;
        }

        public IHiveHostBuilder AddAopLockedJoinPoints(params IAopJoinPointDefinition[] joinPointDefinitions)
        {
            return AddAopLockedJoinPoints((IEnumerable<IAopJoinPointDefinition>)joinPointDefinitions);
        }

        public IHiveHostBuilder AddAopLockedJoinPoints(IEnumerable<IAopJoinPointDefinition> joinPointDefinitions)
        {
            _lockedJoinPoints.AddRange(joinPointDefinitions);

            return this;
        }

        public IHiveHostBuilder AddAopAspects(params IAopAspect[] aspects)
        {
            return AddAopAspects((IEnumerable<IAopAspect>)aspects);
        }

        public IHiveHostBuilder AddAopAspects(IEnumerable<IAopAspect> aspects)
        {
            _aspects.AddRange(aspects);

            return this;
        }

        public IHiveHostBuilder AddStorages(params IStorage[] storages)
        {
            return AddStorages((IEnumerable<IStorage>)storages);
        }

        public IHiveHostBuilder AddStorages(IEnumerable<IStorage> storages)
        {
            _storages.AddRange(storages);

            return this;
        }

        public IHiveHostBuilder AddStorageFileDefinitions(params IStorageFileDefinition[] fileDefinitions)
        {
            return AddStorageFileDefinitions((IEnumerable<IStorageFileDefinition>)fileDefinitions);
        }

        public IHiveHostBuilder AddStorageFileDefinitions(IEnumerable<IStorageFileDefinition> fileDefinitions)
        {
            _fileDefinitions.AddRange(fileDefinitions);

            return this;
        }

        public void BuildAndRun()
        {
            // Registration happens before the foundation stages and the plugins run, so advices
            // and storage loads from then on find what was added. Both Register calls clear
            // earlier registrations, so running this a second time replaces them.
            AOP.Register(_lockedJoinPoints, _joinPoints, _aspects);
            StorageManager.Register(_storages, _fileDefinitions);

            var foundation = HiveFoundation.Instance;

            // Stages 1 and 2 run before the plugins and stage 3 runs after all of them.
            foundation.RunStage1();
            foundation.RunStage2();

            // Plugins run in the order they were added. A plugin that throws stops the remaining
            // plugins and stage 3.
            foreach (var plugin in _plugins)
            {
                plugin.Run();
            }

            foundation.RunStage3();
        }
    }
} // namespace Hive
