/*
 * Defines type constructors and numbered closures for an s-expression evaluator. Each
 * TypeConstructor's static Define binds a new instance under a given functor. Its constructor also
 * binds the instance under its own type symbol. Its match accepts exactly one argument and binds
 * it to m662. execbody registers closures into an environment. Each closure's apply picks a
 * pattern by its id, binds the arguments into a frame, then runs a body that looks up a function
 * and calls it with the m662 value followed by the bound arguments.
 */
using System;
namespace Zenletia.PHPCA.SpecialForms
{
	using Zenletia.Kablok.Runtime.evaluator.streams;
	using Zenletia.Kablok.Runtime.evaluator.environments;
	using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
	using Zenletia.Kablok.Runtime.evaluator;
	using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
	
	[Serializable]
	public class FormClosure:ClosureAtom
	{
		/// <summary>
		/// Chooses which Match/Body pair apply runs. execbody fixes it at 0 to 3 when it registers
		/// each instance.
		/// </summary>
		private int closureid = 0;
		
		public FormClosure(int cid,Environment env,Globals globals):base(env)
		{
			closureid = cid;
		}
		
		/// <summary>
		/// Matches args against the pattern for closureid and, on success, evaluates the body in
		/// the captured env extended with the head of the matched frame. An id outside 0 to 3
		/// leaves matched and ret null, so the fallback is skipped and null is returned.
		/// </summary>
		public override Flowable apply(Compound args,Flowable exp,Globals globals)
		{
			Flowable ret = null;
			Flowable matched = null;
			switch(closureid)
			{
				// Pattern 3 takes no arguments: only an empty list matches, and it binds nothing.
				// Any other list is treated as a failed match.
				case 3:
					if(args == Compound.nil)
					{
						matched = PairFrame.nil;
						ret = this.Body3(env.adjoin((Frame)matched.getHead()),globals);
					}
					else 
					matched = KStream.theEmptyStream;
					break;
				case 2:
					matched = this.Match2(args,env,globals);
					if(matched != KStream.theEmptyStream)
						ret = this.Body2(env.adjoin((Frame)matched.getHead()),globals);
					break;
				case 1:
					matched = this.Match1(args,env,globals);
					if(matched != KStream.theEmptyStream)
						ret = this.Body1(env.adjoin((Frame)matched.getHead()),globals);
					break;
				case 0:
					matched = this.Match0(args,env,globals);
					if(matched != KStream.theEmptyStream)
						ret = this.Body0(env.adjoin((Frame)matched.getHead()),globals);
					break;
			}
			
			// The else chain belongs to the inner if, so it runs only on a failed match. If exp is
			// z11089, the result is the empty stream. Any other symbol is returned unchanged.
			// Anything else raises OutOfTheLanguageException.
			if( matched == KStream.theEmptyStream )
			if( exp == SymbolTable2.z11089 )
				ret = KStream.theEmptyStream;
			else
			if( exp is SymbolAtom )
				ret = exp;
			else
				throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
			
			return ret;
		}
		
		/// <summary>
		/// Calls the function bound to m454 with a one-element list holding the m662 value. It
		/// passes null as that call's exp.
		/// </summary>
		public Flowable Body3(Environment env,Globals globals)
		=>	env.lookupVariable(SymbolTable2.m454).apply(env.lookupVariable(SymbolTable2.m662).crossCons(Compound.nil),null,globals);
		
		/// <summary>
		/// Matches only a list of exactly one element. For example, (x) binds z1839 to x, while ()
		/// or (x y) yield the empty stream.
		/// </summary>
		public Flowable Match2(Compound exp,Environment env,Globals globals)
		{
			Frame frame = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				frame = frame.addBinding(new Binding(SymbolTable2.z1839,exp.car));
				return frame;
			}
			else{ 
				return KStream.theEmptyStream;
			}
		}
		
		/// <summary>
		/// Calls m450 with the list (m662-value, z1839-value), in that order.
		/// </summary>
		public Flowable Body2(Environment env,Globals globals)
		=>	env.lookupVariable(SymbolTable2.m450).apply(env.lookupVariable(SymbolTable2.m662).crossCons(env.lookupVariable(SymbolTable2.z1839).crossCons(Compound.nil)),null,globals);
		
		/// <summary>
		/// Requires exactly five elements and binds them positionally. For example, (a b c d e)
		/// binds m826=a, z1827=b, m828=c, z1829=d, m834=e. A list of four or six elements fails
		/// with the empty stream.
		/// </summary>
		public Flowable Match1(Compound exp,Environment env,Globals globals)
		{
			Frame frame = PairFrame.nil;
			if (exp.Length() == 5)
			{
				frame = frame.addBinding(new Binding(SymbolTable2.m826,exp.car));
				exp = exp.cdr;
				frame = frame.addBinding(new Binding(SymbolTable2.z1827,exp.car));
				exp = exp.cdr;
				frame = frame.addBinding(new Binding(SymbolTable2.m828,exp.car));
				exp = exp.cdr;
				frame = frame.addBinding(new Binding(SymbolTable2.z1829,exp.car));
				exp = exp.cdr;
				frame = frame.addBinding(new Binding(SymbolTable2.m834,exp.car));
				exp = exp.cdr;
				return frame;
			}
			else{ 
				return KStream.theEmptyStream;
			}
		}
		
		/// <summary>
		/// Calls m446 with six arguments: the m662 value first, then the five Match1 bindings in
		/// their matched order.
		/// </summary>
		public Flowable Body1(Environment env,Globals globals)
		=>	 env.lookupVariable(SymbolTable2.m446).apply(env.lookupVariable(SymbolTable2.m662).crossCons(env.lookupVariable(SymbolTable2.m826).crossCons(env.lookupVariable(SymbolTable2.z1827).crossCons(env.lookupVariable(SymbolTable2.m828).crossCons(env.lookupVariable(SymbolTable2.z1829).crossCons(env.lookupVariable(SymbolTable2.m834).crossCons(Compound.nil)))))),null,globals);
		
		/// <summary>
		/// Also needs five elements, but its pattern starts with z1825 and stops at z1829. It
		/// therefore shares four names with Match1, shifted one position: in (a b c d e), m826
		/// binds b here but a in Match1.
		/// </summary>
		public Flowable Match0(Compound exp,Environment env,Globals globals)
		{
			Frame frame = PairFrame.nil;
			if (exp.Length() == 5)
			{
				frame = frame.addBinding(new Binding(SymbolTable2.z1825,exp.car));
				exp = exp.cdr;
				frame = frame.addBinding(new Binding(SymbolTable2.m826,exp.car));
				exp = exp.cdr;
				frame = frame.addBinding(new Binding(SymbolTable2.z1827,exp.car));
				exp = exp.cdr;
				frame = frame.addBinding(new Binding(SymbolTable2.m828,exp.car));
				exp = exp.cdr;
				frame = frame.addBinding(new Binding(SymbolTable2.z1829,exp.car));
				exp = exp.cdr;
				return frame;
			}
			else{ 
				return KStream.theEmptyStream;
			}
		}
		
		/// <summary>
		/// Calls m442 with the m662 value followed by the five Match0 bindings.
		/// </summary>
		public Flowable Body0(Environment env,Globals globals)
		=>	env.lookupVariable(SymbolTable2.m442).apply(env.lookupVariable(SymbolTable2.m662).crossCons(env.lookupVariable(SymbolTable2.z1825).crossCons(env.lookupVariable(SymbolTable2.m826).crossCons(env.lookupVariable(SymbolTable2.z1827).crossCons(env.lookupVariable(SymbolTable2.m828).crossCons(env.lookupVariable(SymbolTable2.z1829).crossCons(Compound.nil)))))),null,globals);
		
	}
	
	[Serializable]
	public class FormTypeConstructor:TypeConstructor
	{
		
		public static Flowable Define(SymbolAtom functor,Environment env,Globals globals)
		=>	 env.defineVariable(functor,new FormTypeConstructor(env,globals));
		
		/// <summary>
		/// Binds FormClosure ids 0 to 3, then four m844 instances and one m862 instance, each under
		/// its own symbol in the given environment.
		/// </summary>
		public override void execbody(Environment env,Globals globals)
		{
			env.defineVariable(SymbolTable2.m822,new FormClosure(0,env,globals));
			env.defineVariable(SymbolTable2.m832,new FormClosure(1,env,globals));
			env.defineVariable(SymbolTable2.z1837,new FormClosure(2,env,globals));
			env.defineVariable(SymbolTable2.m842,new FormClosure(3,env,globals));
			env.defineVariable(SymbolTable2.z1847,new m844(0,env,globals));
			env.defineVariable(SymbolTable2.m852,new m844(1,env,globals));
			env.defineVariable(SymbolTable2.z1855,new m844(2,env,globals));
			env.defineVariable(SymbolTable2.m860,new m844(3,env,globals));
			env.defineVariable(SymbolTable2.z1865,new m862(0,env,globals));
		}
		
		/// <summary>
		/// Accepts exactly one argument and binds it to m662. This is the name every closure body
		/// reads as its first argument. An empty or longer list yields the empty stream.
		/// </summary>
		public override Flowable match(Compound exp, Environment env,Globals globals)
		{
			Frame frame = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				frame = frame.addBinding(new Binding(SymbolTable2.m662,exp.car));
				return frame;
			}
			else{ 
				return KStream.theEmptyStream;
			}
		}
		
		/// <summary>
		/// Besides storing env and globals, it binds itself under m1094 in e. Define then adds a
		/// second binding under the functor.
		/// </summary>
		public FormTypeConstructor(Environment e,Globals g):base(SymbolTable2.m870)
		{
			this.env = e;
			this.globals = g;
			this.type = SymbolTable2.m1094;
			e.defineVariable(SymbolTable2.m1094,this);
		}
		
	}
	
	[Serializable]
	public class FirstEmptyTypeConstructor:TypeConstructor
	{
		
		public static Flowable Define(SymbolAtom functor,Environment env,Globals globals)
		=>	 env.defineVariable(functor,new FirstEmptyTypeConstructor(env,globals));
		
		/// <summary>
		/// Registers no closures, so this type contributes only its match and its self-binding.
		/// </summary>
		public override void execbody(Environment env,Globals globals)
		{
		}
		
		/// <summary>
		/// Same one-argument rule as the other constructors: a single element binds m662, and
		/// anything else fails.
		/// </summary>
		public override Flowable match(Compound exp, Environment env,Globals globals)
		{
			Frame frame = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				frame = frame.addBinding(new Binding(SymbolTable2.m662,exp.car));
				return frame;
			}
			else{ 
				return KStream.theEmptyStream;
			}
		}
		
		/// <summary>
		/// Binds itself under z11095 in e, with m814 as its base symbol.
		/// </summary>
		public FirstEmptyTypeConstructor(Environment e,Globals g):base(SymbolTable2.m814)
		{
			this.env = e;
			this.globals = g;
			this.type = SymbolTable2.z11095;
			e.defineVariable(SymbolTable2.z11095,this);
		}
		
	}
	
	[Serializable]
	public class SecondEmptyTypeConstructor:TypeConstructor
	{
		
		public static Flowable Define(SymbolAtom functor,Environment env,Globals globals)
		=>	 env.defineVariable(functor,new SecondEmptyTypeConstructor(env,globals));
		
		public override void execbody(Environment env,Globals globals)
		{
		}
		
		public override Flowable match(Compound exp, Environment env,Globals globals)
		{
			Frame frame = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				frame = frame.addBinding(new Binding(SymbolTable2.m662,exp.car));
				return frame;
			}
			else{ 
				return KStream.theEmptyStream;
			}
		}
		
		/// <summary>
		/// Binds itself under m1096 in e, with m806 as its base symbol.
		/// </summary>
		public SecondEmptyTypeConstructor(Environment e,Globals g):base(SymbolTable2.m806)
		{
			this.env = e;
			this.globals = g;
			this.type = SymbolTable2.m1096;
			e.defineVariable(SymbolTable2.m1096,this);
		}
	}
	
	[Serializable]
	public class PairClosure:ClosureAtom
	{
		/// <summary>
		/// Only ids 0 and 1 have cases in apply.
		/// </summary>
		private int closureid = 0;
		
		public PairClosure(int cid,Environment env,Globals globals):base(env)
		{
			closureid = cid;
		}
		
		/// <summary>
		/// Same dispatch and failure fallback as FormClosure.apply, over two patterns: id 1 takes
		/// no arguments and id 0 takes exactly one.
		/// </summary>
		public override Flowable apply(Compound args,Flowable exp,Globals globals)
		{
			Flowable ret = null;
			Flowable matched = null;
			switch(closureid)
			{
				case 1:
					if(args == Compound.nil)
					{
						matched = PairFrame.nil;
						ret = this.Body1(env.adjoin((Frame)matched.getHead()),globals);
					}
					else 
					matched = KStream.theEmptyStream;
					break;
				case 0:
					matched = this.Match0(args,env,globals);
					if(matched != KStream.theEmptyStream)
						ret = this.Body0(env.adjoin((Frame)matched.getHead()),globals);
					break;
			}
			
			if( matched == KStream.theEmptyStream )
			if( exp == SymbolTable2.z11089 )
				ret = KStream.theEmptyStream;
			else
			if( exp is SymbolAtom )
				ret = exp;
			else
				throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
			
			return ret;
		}
		
		/// <summary>
		/// Calls m438 with a one-element list holding the m662 value.
		/// </summary>
		public Flowable Body1(Environment env,Globals globals)
		=>	env.lookupVariable(SymbolTable2.m438).apply(env.lookupVariable(SymbolTable2.m662).crossCons(Compound.nil),null,globals);
		
		/// <summary>
		/// A single-element list such as (v) binds m774 to v. Any other length fails.
		/// </summary>
		public Flowable Match0(Compound exp,Environment env,Globals globals)
		{
			Frame frame = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				frame = frame.addBinding(new Binding(SymbolTable2.m774,exp.car));
				return frame;
			}
			else{ 
				return KStream.theEmptyStream;
			}
		}
		
		/// <summary>
		/// Calls m434 with the list (m662-value, m774-value).
		/// </summary>
		public Flowable Body0(Environment env,Globals globals)
		=>	 env.lookupVariable(SymbolTable2.m434).apply(env.lookupVariable(SymbolTable2.m662).crossCons(env.lookupVariable(SymbolTable2.m774).crossCons(Compound.nil)),null,globals);
		
	}
	
	[Serializable]
	public class PairTypeConstructor2:TypeConstructor
	{
		
		public static Flowable Define(SymbolAtom functor,Environment env,Globals globals)
		=>	 env.defineVariable(functor,new PairTypeConstructor2(env,globals));
		
		/// <summary>
		/// Binds PairClosure id 0 under m790 and id 1 under z1795.
		/// </summary>
		public override void execbody(Environment env,Globals globals)
		{
			env.defineVariable(SymbolTable2.m790,new PairClosure(0,env,globals));
			env.defineVariable(SymbolTable2.z1795,new PairClosure(1,env,globals));
		}
		
		public override Flowable match(Compound exp, Environment env,Globals globals)
		{
			Frame frame = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				frame = frame.addBinding(new Binding(SymbolTable2.m662,exp.car));
				return frame;
			}
			else{ 
				return KStream.theEmptyStream;
			}
		}
		
		/// <summary>
		/// Binds itself under z11097 in e, with m798 as its base symbol.
		/// </summary>
		public PairTypeConstructor2(Environment e,Globals g):base(SymbolTable2.m798)
		{
			this.env = e;
			this.globals = g;
			this.type = SymbolTable2.z11097;
			e.defineVariable(SymbolTable2.z11097,this);
		}
		
	}
	 
}
