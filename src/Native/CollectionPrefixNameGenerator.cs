/*
 * Generates prefixed names for the items of a notifying collection. A NameController, bound to
 * that collection and to this generator, supplies the names already in use.
 */
using System;
using System.Collections.Generic;
using DevExpress.DataAccess.Native;

namespace DevExpress.DashboardCommon.Native {
    public class CollectionPrefixNameGenerator<T> : ObjectPrefixNameGeneratorBase<T>, IDisposable 
        where T : class, ISupportPrefix, INameContainer {
        const string DefaultSeparator = " ";
        readonly NameController<T> controller;

        protected override IEnumerable<string> Names { get { return controller.ComponentNames; } }

        /// <summary>
        /// With no separator given, the prefix and the number are joined by a single space.
        /// </summary>
        public CollectionPrefixNameGenerator(DevExpress.DataAccess.NotifyingCollection<T> collection) : this(collection, DefaultSeparator) { }
        public CollectionPrefixNameGenerator(DevExpress.DataAccess.NotifyingCollection<T> collection, string separator)
            : base(separator) {
            controller = new NameController<T>(collection, this);
        }
        /// <summary>
        /// Disposing the generator releases its NameController.
        /// </summary>
        public void Dispose() {
            controller.Dispose();
        }
    }
}
