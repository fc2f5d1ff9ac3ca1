/*
 * Chains an asynchronous step onto a task without blocking. When the first task completes, its
 * result is passed to a function that returns the next task, and a TaskCompletionSource mirrors
 * that task's outcome. A fault or cancellation at either stage passes to the returned task.
 */
using System;
using System.Threading.Tasks;

static internal class TaskChainExtensions
{
   public static Task<TNext> ThenAsync<TFirst, TNext>(this Task<TFirst> first, Func<TFirst, Task<TNext>> next)
   {
      if (first == null)
      {
         throw new ArgumentNullException("first");
      }
      if (next == null)
      {
         throw new ArgumentNullException("next");
      }

      var completionSource = new TaskCompletionSource<TNext>();

      first.ContinueWith(antecedent =>
      {
         if (first.IsFaulted)
         {
            // InnerExceptions are passed on so the chained task faults with the original
            // exceptions rather than a nested AggregateException.
            completionSource.TrySetException(first.Exception.InnerExceptions);
         }
         else if (first.IsCanceled)
         {
            completionSource.TrySetCanceled();
         }
         else
         {
            try
            {
               Task<TNext> nextTask = next(first.Result);

               if (nextTask == null)
               {
                  // A null task from next is reported as cancellation, not as a fault.
                  completionSource.TrySetCanceled();
               }
               else
               {
                  // The inner continuation also runs synchronously on the completing thread, so
                  // the outcome reaches the completion source without another scheduling step.
                  nextTask.ContinueWith(completedNext =>
                  {
                     if (nextTask.IsFaulted)
                     {
                        completionSource.TrySetException(nextTask.Exception.InnerExceptions);
                     }
                     else if (nextTask.IsCanceled)
                     {
                        completionSource.TrySetCanceled();
                        return;
                     }
                     else
                     {
                        completionSource.TrySetResult(nextTask.Result);
                     }
                  }
                  , TaskContinuationOptions.ExecuteSynchronously);
               }
            }
            catch (Exception e)
            {
               // Exceptions thrown by next itself, or by reading the result, fault the returned
               // task instead of escaping the continuation.
               completionSource.TrySetException(e);
            }
         }
      }
      , TaskContinuationOptions.ExecuteSynchronously);

      return completionSource.Task;
   }
}
