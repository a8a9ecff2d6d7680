// Stand-in for Svelto.ServiceLayer: a request factory mapping request interfaces to classes, answers with success/failure callbacks and the error behaviour handed to failure callbacks.
using System;
using System.Collections.Generic;

namespace Svelto.ServiceLayer
{
	public interface IServiceRequest { void Execute(); }
	public interface IServiceRequest<in TParameter> { void Inject(TParameter parameter); }
	public interface IServiceAnswer { Action succeed { get; } Action<ServiceBehaviour> failed { get; } }
	public interface IServiceAnswer<in TResult> { Action<TResult> succeed { get; } Action<ServiceBehaviour> failed { get; } }
	public interface IAnswerOnComplete { IServiceRequest SetAnswer(IServiceAnswer answer); }
	public interface IAnswerOnComplete<TResult> { IServiceRequest SetAnswer(IServiceAnswer<TResult> answer); }
	public sealed class ServiceAnswer : IServiceAnswer
	{
		public Action succeed { get; }
		public Action<ServiceBehaviour> failed { get; }
		public ServiceAnswer(Action succeed) { this.succeed = succeed; }
		// Failure only; an anonymous delegate without parameters is taken as the success callback.
		public ServiceAnswer(Action<ServiceBehaviour> failed, bool failureOnly = true) { this.failed = failed; }
		public ServiceAnswer(Action succeed, Action<ServiceBehaviour> failed) { this.succeed = succeed; this.failed = failed; }
	}
	public sealed class ServiceAnswer<TResult> : IServiceAnswer<TResult>
	{
		public Action<TResult> succeed { get; }
		public Action<ServiceBehaviour> failed { get; }
		public ServiceAnswer(Action<TResult> succeed) { this.succeed = succeed; }
		public ServiceAnswer(Action<ServiceBehaviour> failed) { this.failed = failed; }
		public ServiceAnswer(Action<TResult> succeed, Action<ServiceBehaviour> failed) { this.succeed = succeed; this.failed = failed; }
	}
	// What a failed request hands to its failure callback: the texts of the error dialogue, its two buttons and the cause.
	public sealed class ServiceBehaviour
	{
		public string errorTitle, errorBody, mainText, alternativeText;
		public Action MainBehaviour, Alternative;
		public Exception exceptionThrown;
		public int errorCode;
		public ServiceBehaviour(string errorTitle, string errorBody) { this.errorTitle = errorTitle; this.errorBody = errorBody; }
		public void SetMainBehaviour(Action behaviour, string text) { MainBehaviour = behaviour; mainText = text; }
		public void SetAlternativeBehaviour(Action behaviour, string text) { Alternative = behaviour; alternativeText = text; }
	}
	public interface IServiceRequestFactory
	{
		TRequest Create<TRequest>() where TRequest : class;
		TRequest Create<TRequest, TParameter>(TParameter parameter) where TRequest : class;
	}
	public class ServiceRequestFactory : IServiceRequestFactory
	{
		readonly Dictionary<Type, Func<object>> _relations = new Dictionary<Type, Func<object>>();
		protected void AddRelation<TRequest, TImplementation>() where TImplementation : TRequest, new()
		{
			_relations[typeof(TRequest)] = () => new TImplementation();
		}
		protected void AddRelation<TRequest, TImplementation, TParameter>() where TImplementation : TRequest, IServiceRequest<TParameter>, new()
		{
			_relations[typeof(TRequest)] = () => new TImplementation();
		}
		public TRequest Create<TRequest>() where TRequest : class
		{
			Func<object> create;
			if (!_relations.TryGetValue(typeof(TRequest), out create))
				throw new ArgumentException("No service request registered for " + typeof(TRequest).Name);
			return (TRequest)create();
		}
		public TRequest Create<TRequest, TParameter>(TParameter parameter) where TRequest : class
		{
			TRequest request = Create<TRequest>();
			((IServiceRequest<TParameter>)request).Inject(parameter);
			return request;
		}
	}
}
namespace Svelto.ServiceLayer.Dispatcher
{
	public interface IServiceLookup { }
}
