/*
 * Runs registered cleanup callbacks when the application domain unloads or the process exits. The
 * type initializer creates one shared instance, and its constructor subscribes a single handler to
 * both events. AddHandler pushes callbacks onto the underlying stack, and the unload handler walks
 * that stack top-down, so callbacks run newest-first. Both methods take the same static lock, so
 * additions and the unload walk never interleave.
 */
using System;
using NumpyDotNet;
using System.Collections;
using System.Collections.Generic;
using System.Numerics;
namespace CrtImplementationDetails {
internal class ModuleUninitializer: System.Collections.Stack {
  [System.Security.SecurityCritical]
  static ModuleUninitializer() {
    @lock = new Object();
    _ModuleUninitializer = new ModuleUninitializer();
  }

  [System.Security.SecuritySafeCritical]
  private ModuleUninitializer() {
    System.EventHandler handler = new System.EventHandler(SingletonDomainUnload);
    System.AppDomain.CurrentDomain.DomainUnload += handler;
    System.AppDomain.CurrentDomain.ProcessExit += handler;
  }

  [System.Security.SecuritySafeCritical]
  internal void AddHandler(System.EventHandler handler) {
    bool acquiredLock;
    acquiredLock = false;
    // Marks the following try as a constrained region, so its finally is prepared ahead and the
    // lock release cannot be skipped by a late preparation failure.
    System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
    try {
      // The flag is set only once the lock is actually held, so the finally exits the monitor only
      // when entry succeeded.
      System.Threading.Monitor.Enter(@lock, ref acquiredLock);
      // Prepares the callback ahead of time so that invoking it later, during unload, does not
      // first need to prepare its code.
      System.Runtime.CompilerServices.RuntimeHelpers.PrepareDelegate(handler);
      this.Push(handler);
    } finally {
      if (acquiredLock) {
        System.Threading.Monitor.Exit(@lock);
      }
    }
  }
  [System.Security.SecurityCritical]
  [System.Runtime.ConstrainedExecution.PrePrepareMethod]
  private void SingletonDomainUnload(object source, System.EventArgs arguments) {
    System.Collections.IEnumerator enumerator;
    System.IDisposable disposable;
    bool acquiredLock;
    acquiredLock = false;
    System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
    try {
      System.Threading.Monitor.Enter(@lock, ref acquiredLock);
      // Stack enumeration starts at the top: handlers pushed A then B run as B then A.
      enumerator = this.GetEnumerator();
      try {
        while (enumerator.MoveNext()) {
          System.EventHandler eventHandler = (System.EventHandler)(enumerator.Current);
          eventHandler(source, arguments);
        }
      } finally {
        // The non-generic enumerator is not statically disposable, so it is disposed only if the
        // runtime type supports it.
        disposable = enumerator as System.IDisposable;
        if (disposable != null) {
          disposable.Dispose();
        }
      }
    } finally {
      if (acquiredLock) {
        System.Threading.Monitor.Exit(@lock);
      }
    }
  }
  private static System.Object @lock;
  internal static ModuleUninitializer _ModuleUninitializer;
}
}
