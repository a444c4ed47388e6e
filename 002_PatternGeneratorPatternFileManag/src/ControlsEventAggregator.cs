/*
 * Wraps a Composite event aggregator so callers subscribe, unsubscribe and publish by payload type
 * alone; each payload type T maps to one PatternGeneratorEvent<T> held by the aggregator field.
 */
using System;

namespace PatternGenerator.PatternFileManager
{
    public class PatternGeneratorEvent<T> : Microsoft.Practices.Composite.Presentation.Events.CompositePresentationEvent<T>
    {
    }

    public class ControlsEventAggregator
    {
        public void Unsubscribe<T>(Action<T> action)
        {
            aggregator.GetEvent<PatternGeneratorEvent<T>>().Unsubscribe(action);
        }

        public void Subscribe<T>(Action<T> action)
        {
            aggregator.GetEvent<PatternGeneratorEvent<T>>().Subscribe(action);
        }

        public void Publish<T>(T payload)
        {
            aggregator.GetEvent<PatternGeneratorEvent<T>>().Publish(payload);
        }

        /// <summary>
        /// Each ControlsEventAggregator creates its own aggregator, so subscribers only receive
        /// payloads published through the same instance.
        /// </summary>
        private readonly Microsoft.Practices.Composite.Events.IEventAggregator aggregator =
            new Microsoft.Practices.Composite.Events.EventAggregator();
    }
}
