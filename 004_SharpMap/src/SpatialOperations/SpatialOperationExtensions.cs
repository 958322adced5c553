using System;
using System.Linq;
using DelftTools.Utils;
using SharpMap.Api.SpatialOperations;
using SharpMap.Api;
using SharpMap.Data.Providers;

namespace SharpMap.SpatialOperations
{
    public static class SpatialOperationExtensions
    {
        /// <summary>
        /// Set data input; wrap data in <see cref="FeatureProviderProxy"/> when isProxy is specified
        /// </summary>
        /// <param name="operation"></param>
        /// <param name="name"></param>
        /// <param name="featureProvider"></param>
        /// <param name="isProxy"></param>
        public static void SetInputData(this ISpatialOperation operation, string name, IFeatureProvider featureProvider, bool isProxy = false)
        {
            // First throws when no input has this name, unlike GetInput, which returns null.
            var input = operation.Inputs.First(i => i.Name == name);

            IFeatureProvider providerToSet;
            if (!isProxy)
            {
                providerToSet = featureProvider; 
            } else
            {
                var proxy = new FeatureProviderProxy();
                proxy.Source = featureProvider;
                providerToSet = proxy;
            }
            // Assigning the provider throws if the input is already linked to another operation's
            // output.
            input.Provider = providerToSet; 

            // Only the input named "mask" is watched: each call adds a new handler, and later
            // changes on the provider mark the operation dirty.
            if (name == "mask" && featureProvider is INotifyPropertyChange)
            {
                ((INotifyPropertyChange) featureProvider).PropertyChanged +=
                    (s, e) => operation.SetDirty();
            }
            // The operation is marked dirty even when the same provider is set again.
            operation.SetDirty();
        }

        /// <summary>
        /// Link an input to output of another operation
        /// </summary>
        /// <param name="name"></param>
        /// <param name="outputOfOther"></param>
        public static void LinkInput(this ISpatialOperation operation, String name, ISpatialOperationData outputOfOther)
        {
            // GetInput returns null for an unknown name, so this line then throws a
            // NullReferenceException.
            operation.GetInput(name).Source = outputOfOther;
        }

        /// <summary>
        /// Get input by name; without one, the main input
        /// </summary>
        /// <param name="inputName"></param>
        /// <returns></returns>
        public static ISpatialOperationData GetInput(this ISpatialOperation operation, String inputName = SpatialOperation.MainInputName)
        {
            return operation.Inputs.FirstOrDefault(i =>  i.Name == inputName);
        }
    }
}
