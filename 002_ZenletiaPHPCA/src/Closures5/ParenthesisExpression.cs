/*
 * Sets up and reads per-instance state for an expression type in the evaluator, and matches single
 * arguments against fixed symbols. BootstrapTypeConstructor accepts a one-element argument list
 * and binds its element as Expression. Its execbody fills the instance environment with
 * nil-initialised slots, derived values, accessor and setter closures, and the CalcType,
 * CalcHandle, Trans and ToType procedures. ListStateClosure bodies read the TypeSymbol and Handle
 * slots by passing them to NullQuery; through numbered ifmethod branches they either return the
 * stored value or compute and store a new one. ExpressionMatcherClosure picks a body by closure id
 * and shares with ListStateClosure the same fallback when arguments do not match. Several bodies
 * reuse argument lists that are built on first use and cached in AtomConstants fields.
 */
using System;
using parser = Zenletia.Kablok.Runtime.parser;
using matcher = Zenletia.Kablok.Runtime.matcher;
using env = Zenletia.Kablok.Runtime.evaluator.environments;
using exceptions = Zenletia.Kablok.Runtime.exceptions;
using eval = Zenletia.Kablok.Runtime.evaluator;
using kstreams = Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
namespace Zenletia.PHPCA.Closures5
{
    
    /// <summary>
    /// Closure whose closureid (0 to 3) selects one of four bodies that take no arguments. Each
    /// body runs in a new empty frame adjoined to the captured environment, so a variable it
    /// defines, such as Temp, stays local to that call.
    /// </summary>
    [Serializable]
    public class ListStateClosure : parser.sexpressions.atoms.ClosureAtom
    {
        
        /// <summary>
        /// Branch bodies reached through the ifinternalfunction objects built in LoadListState
        /// (558, 557) and RefreshListState (556, 555). Any other label matches no case and returns
        /// null.
        /// </summary>
        public override eval.streams.Flowable ifmethod(int label, eval.environments.Environment env, eval.Globals globals)
        {
            Flowable returned = null;
            switch (label)
            {
                case 557:
                    // Temp holds the Handle value that LoadListState copied into this call's
                    // frame, so this branch returns that value unchanged.
                    returned = env.lookupVariable(TranslatorSymbols.Temp);
                    break;
                
                case 558:
                    // crossCons builds the two-element list (ContextClassification value, result
                    // of CalcHandle called with no arguments). That list goes to MakeHandle, and
                    // the outcome is stored in Handle. The Flowable returned by setVariable is the
                    // branch result.
                    returned = env.setVariable(TranslatorSymbols.Handle, env.lookupVariable(TranslatorSymbols.MakeHandle).apply(env.lookupVariable(TranslatorSymbols.ContextClassification).crossCons(env.lookupVariable(TranslatorSymbols.CalcHandle).apply(parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(parser.sexpressions.compounds.Compound.nil)), null, globals));
                    break;
                
                case 555:
                    // Returns the TypeSymbol value already stored, without calling CalcType.
                    returned = env.lookupVariable(TranslatorSymbols.TypeSymbol);
                    break;
                
                case 556:
                    // Calls CalcType with an empty argument list and stores the result in
                    // TypeSymbol, so later reads can take the branch above.
                    returned = env.setVariable(TranslatorSymbols.TypeSymbol, env.lookupVariable(TranslatorSymbols.CalcType).apply(parser.sexpressions.compounds.Compound.nil, null, globals));
                    break;
            }
            return returned;
        }
        
        
        /// <summary>
        /// Body for closure id 3: calls Segment with the one-element list (NullLowerKeyword).
        /// </summary>
        public Flowable ApplyCachedList(eval.environments.Environment env, eval.Globals globals)
        {
            Flowable sexecuting_o = env.lookupVariable(TranslatorSymbols.Segment);
            parser.sexpressions.compounds.Compound sception_1;
            // The list is built once and kept in AtomConstants.PendingCompound13, so every later
            // call passes the same Compound instance.
            if ((AtomConstants.PendingCompound13 != null))
                sception_1 = AtomConstants.PendingCompound13;
            else
            {
                sception_1 = new parser.sexpressions.compounds.Compound(AtomConstants.NullLowerKeyword, parser.sexpressions.compounds.Compound.nil);
                AtomConstants.PendingCompound13 = sception_1;
            }
            return sexecuting_o.apply(sception_1, null, globals);
        }
        
        public Flowable ReadSecondState(eval.environments.Environment env, eval.Globals globals)
        {
            // Body for closure id 1: creates a second closure with id 2 over this call's
            // environment and applies it to nil. That routes through apply case 2 into
            // LoadListState in yet another adjoined frame, and its stream is returned.
            Flowable ocall = new ListStateClosure(2, env, globals);
            return ocall.apply(parser.sexpressions.compounds.Compound.nil, null, globals);
        }
        
        /// <summary>
        /// Body for closure id 2: copies Handle into a Temp defined in this call's frame, forced at
        /// once so the value is fixed before NullQuery tests it.
        /// </summary>
        public Flowable LoadListState(eval.environments.Environment env, eval.Globals globals)
        {
            ((Sexp)env.defineVariable(TranslatorSymbols.Temp, env.lookupVariable(TranslatorSymbols.Handle))).forceAllSolutions();
            // The NullQuery result is flat-mapped into branch 558, which builds and stores a
            // handle, or branch 557, which returns Temp.
            return env.lookupVariable(TranslatorSymbols.NullQuery).apply(env.lookupVariable(TranslatorSymbols.Temp).crossCons(parser.sexpressions.compounds.Compound.nil), null, globals).flatmap(new ifinternalfunction(558, 557, this, env, globals));
        }
        
        public Flowable RefreshListState(eval.environments.Environment env, eval.Globals globals)
        {
            // Body for closure id 0: tests TypeSymbol with NullQuery and flat-maps into branch
            // 556, which computes and stores it, or 555, which returns it as stored.
            return env.lookupVariable(TranslatorSymbols.NullQuery).apply(env.lookupVariable(TranslatorSymbols.TypeSymbol).crossCons(parser.sexpressions.compounds.Compound.nil), null, globals).flatmap(new ifinternalfunction(556, 555, this, env, globals));
        }
        /// <summary>
        /// Set only by the constructor and read only by apply. An id outside 0 to 3 matches no
        /// case, leaves frame and res null, and apply returns null.
        /// </summary>
        private int closureid = 0;
        public ListStateClosure(int cid, eval.environments.Environment env, eval.Globals globals) : 
                base(env)
        {
            closureid = cid;
        }
        /// <summary>
        /// Each body needs args to be the nil compound itself, compared by reference. Any other
        /// argument list sets frame to the empty stream and reaches the fallback below instead of a
        /// body.
        /// </summary>
        public override eval.streams.Flowable apply(parser.sexpressions.compounds.Compound args, eval.streams.Flowable exp, eval.Globals globals)
        {
            Flowable res = null;
            Flowable frame = null;
            switch (closureid)
            {
                case 2:
                    if ((args == parser.sexpressions.compounds.Compound.nil))
                    {
                        frame = PairFrame.nil;
                        res = LoadListState(env.adjoin((Frame)frame.getHead()), globals);
                    }
                    else
                        frame = eval.streams.KStream.theEmptyStream;
                    break;
                
                case 3:
                    if ((args == parser.sexpressions.compounds.Compound.nil))
                    {
                        frame = PairFrame.nil;
                        res = ApplyCachedList(env.adjoin((Frame)frame.getHead()), globals);
                    }
                    else
                        frame = eval.streams.KStream.theEmptyStream;
                    break;
                
                case 1:
                    if ((args == parser.sexpressions.compounds.Compound.nil))
                    {
                        frame = PairFrame.nil;
                        res = ReadSecondState(env.adjoin((Frame)frame.getHead()), globals);
                    }
                    else
                        frame = eval.streams.KStream.theEmptyStream;
                    break;
                
                case 0:
                    if ((args == parser.sexpressions.compounds.Compound.nil))
                    {
                        frame = PairFrame.nil;
                        res = RefreshListState(env.adjoin((Frame)frame.getHead()), globals);
                    }
                    else
                        frame = eval.streams.KStream.theEmptyStream;
                    break;
                
            }
            // Fallback for a mismatch: an exp equal to CallXOperator yields the empty stream, a
            // SymbolAtom exp is returned as the result, and anything else raises
            // OutOfTheLanguageException carrying exp. For example, args (x) with exp CallXOperator
            // gives the empty stream.
            if ((frame == eval.streams.KStream.theEmptyStream))
                if ((exp == TranslatorSymbols.CallXOperator))
                    res = eval.streams.KStream.theEmptyStream;
                else
                    if ((exp is parser.sexpressions.atoms.SymbolAtom))
                    res = exp;
                else
                    throw new exceptions.OutOfTheLanguageException(exp);
            return res;
        }
    }
    
    /// <summary>
    /// Closure with ids 0 to 3. Id 0 takes no arguments; ids 1, 2 and 3 take exactly one, check it
    /// with a Match method, and run their body only when that method returned a frame rather than
    /// the empty stream.
    /// </summary>
    [Serializable]
    public class ExpressionMatcherClosure : parser.sexpressions.atoms.ClosureAtom
    {
        
        /// <summary>
        /// Branch bodies for the ifinternalfunction objects built in EvaluateBodyCase (560, 559)
        /// and EvaluateBinding (562, 561). Any other label returns null.
        /// </summary>
        public override eval.streams.Flowable ifmethod(int label, eval.environments.Environment env, eval.Globals globals)
        {
            Flowable returned = null;
            switch (label)
            {
                case 561:
                    // Calls NullMarker with no arguments.
                    returned = env.lookupVariable(TranslatorSymbols.NullMarker).apply(parser.sexpressions.compounds.Compound.nil, null, globals);
                    break;
                
                case 562:
                    // Calls IdMarker with the one-element list (NullUpper). The same cached list
                    // in PendingCompound11 is shared with EvaluateBinding and EvaluateBodyCase, so
                    // whichever of them runs first creates it.
                    Flowable sexecuting_o = env.lookupVariable(TranslatorSymbols.IdMarker);
                    parser.sexpressions.compounds.Compound sception_1;
                    if ((AtomConstants.PendingCompound11 != null))
                        sception_1 = AtomConstants.PendingCompound11;
                    else
                    {
                        sception_1 = new parser.sexpressions.compounds.Compound(AtomConstants.NullUpper, parser.sexpressions.compounds.Compound.nil);
                        AtomConstants.PendingCompound11 = sception_1;
                    }
                    returned = sexecuting_o.apply(sception_1, null, globals);
                    break;
                
                case 559:
                    // Calls NullTypeDollar with no arguments.
                    returned = env.lookupVariable(TranslatorSymbols.NullTypeDollar).apply(parser.sexpressions.compounds.Compound.nil, null, globals);
                    break;
                
                case 560:
                    // Calls IdDollar with the two-element list (NullUpper, FALSE), cached in
                    // PendingCompound12. Its result is wrapped in a one-element list and passed to
                    // GetTypeName.
                    Flowable ocall = env.lookupVariable(TranslatorSymbols.GetTypeName);
                    Flowable test_o = env.lookupVariable(TranslatorSymbols.IdDollar);
                    parser.sexpressions.compounds.Compound tception_o;
                    if ((AtomConstants.PendingCompound12 != null))
                        tception_o = AtomConstants.PendingCompound12;
                    else
                    {
                        tception_o = new parser.sexpressions.compounds.Compound(AtomConstants.NullUpper, new parser.sexpressions.compounds.Compound(eval.Globals.FALSE, parser.sexpressions.compounds.Compound.nil));
                        AtomConstants.PendingCompound12 = tception_o;
                    }
                    returned = ocall.apply(test_o.apply(tception_o, null, globals).crossCons(parser.sexpressions.compounds.Compound.nil), null, globals);
                    break;
                
            }
            return returned;
        }
        
        /// <summary>
        /// Body for closure id 3. It calls EmptyKeyword with no arguments and does not read the
        /// ScopeSymbol binding that MatchTypedArgument adds to the frame.
        /// </summary>
        public Flowable ApplyNilResult(eval.environments.Environment env, eval.Globals globals)
        {
            return env.lookupVariable(TranslatorSymbols.EmptyKeyword).apply(parser.sexpressions.compounds.Compound.nil, null, globals);
        }
        
        /// <summary>
        /// Accepts exactly one argument for which AMHelper.isType reports the Scope type, and
        /// returns a frame binding ScopeSymbol to it. For example, () or (a b) fails the length
        /// check, and (a) with a non-Scope a fails the type check; both return the empty stream.
        /// </summary>
        public Flowable MatchTypedArgument(parser.sexpressions.compounds.Compound exp, eval.environments.Environment env, eval.Globals globals)
        {
            Frame frame = PairFrame.nil;
            if (((exp != parser.sexpressions.compounds.Compound.nil) 
                        && (exp.cdr == parser.sexpressions.compounds.Compound.nil)))
            {
                if ((matcher.AMHelper.isType(TranslatorSymbols.Scope, exp.car, env, globals) == true))
                    frame = frame.addBinding(new Binding(TranslatorSymbols.ScopeSymbol, exp.car));
                else
                    return eval.streams.KStream.theEmptyStream;
                return frame;
            }
            else
                return eval.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Body for closure id 2. The callable that the_sexecuting returns for
        /// IsConstantDefinedQuery and the StState value is applied to (NullUpper), and the result
        /// is flat-mapped into branch 562 or 561.
        /// </summary>
        public Flowable EvaluateBinding(eval.environments.Environment env, eval.Globals globals)
        {
            eval.environments.Environment sexecuting_o = env;
            parser.sexpressions.atoms.SymbolAtom atom_1 = TranslatorSymbols.Result;
            Flowable test_o = matcher.MUtils.the_sexecuting(TranslatorSymbols.IsConstantDefinedQuery, env.lookupVariable(TranslatorSymbols.StState));
            parser.sexpressions.compounds.Compound sception_1;
            if ((AtomConstants.PendingCompound11 != null))
                sception_1 = AtomConstants.PendingCompound11;
            else
            {
                sception_1 = new parser.sexpressions.compounds.Compound(AtomConstants.NullUpper, parser.sexpressions.compounds.Compound.nil);
                AtomConstants.PendingCompound11 = sception_1;
            }
            // Result is defined in this call's frame and forced here, so the chosen branch runs
            // before the method returns.
            sexecuting_o.defineVariable(atom_1, test_o.apply(sception_1, null, globals).flatmap(new ifinternalfunction(562, 561, this, env, globals))).forceAllSolutions();
            // Result is assigned its own current value and forced again; the stored value is then
            // read back and returned.
            env.setVariable(TranslatorSymbols.Result, env.lookupVariable(TranslatorSymbols.Result)).forceAllSolutions();
            return env.lookupVariable(TranslatorSymbols.Result);
        }
        
        /// <summary>
        /// Succeeds for one argument that equals CSharp, or that is a typed expression whose inner
        /// expression equals CSharp. It binds nothing, and the returned empty frame marks success.
        /// For example, (CSharp) passes, while (Vb7) or (CSharp CSharp) returns the empty stream.
        /// </summary>
        public Flowable MatchSymbolOrTyped(parser.sexpressions.compounds.Compound exp, eval.environments.Environment env, eval.Globals globals)
        {
            Frame frame = PairFrame.nil;
            if (((exp != parser.sexpressions.compounds.Compound.nil) 
                        && (exp.cdr == parser.sexpressions.compounds.Compound.nil)))
            {
                if ((exp.car.equalp(TranslatorSymbols.CSharp) == false))
                    if ((((exp.car.typedExpressionp() == false) 
                                    || (exp.car.getExpression().equalp(TranslatorSymbols.CSharp) == false))))
                        return eval.streams.KStream.theEmptyStream;
                return frame;
            }
            else
                return eval.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Body for closure id 1: calls NothingMarker with no arguments.
        /// </summary>
        public Flowable ApplyRightOperand(eval.environments.Environment env, eval.Globals globals)
        {
            return env.lookupVariable(TranslatorSymbols.NothingMarker).apply(parser.sexpressions.compounds.Compound.nil, null, globals);
        }
        
        /// <summary>
        /// Same test as MatchSymbolOrTyped, but against Vb7: the single argument must equal Vb7 or
        /// be a typed expression wrapping Vb7.
        /// </summary>
        public Flowable MatchSymbolAtom(parser.sexpressions.compounds.Compound exp, eval.environments.Environment env, eval.Globals globals)
        {
            Frame frame = PairFrame.nil;
            if (((exp != parser.sexpressions.compounds.Compound.nil) 
                        && (exp.cdr == parser.sexpressions.compounds.Compound.nil)))
            {
                if ((exp.car.equalp(TranslatorSymbols.Vb7) == false))
                    if ((((exp.car.typedExpressionp() == false) 
                                    || (exp.car.getExpression().equalp(TranslatorSymbols.Vb7) == false))))
                        return eval.streams.KStream.theEmptyStream;
                return frame;
            }
            else
                return eval.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Body for closure id 0. It runs the same IsConstantDefinedQuery test as EvaluateBinding
        /// but branches to 560 or 559 and returns the flat-mapped stream without storing or forcing
        /// it.
        /// </summary>
        public Flowable EvaluateBodyCase(eval.environments.Environment env, eval.Globals globals)
        {
            Flowable test_o = matcher.MUtils.the_sexecuting(TranslatorSymbols.IsConstantDefinedQuery, env.lookupVariable(TranslatorSymbols.StState));
            parser.sexpressions.compounds.Compound sception_1;
            if ((AtomConstants.PendingCompound11 != null))
                sception_1 = AtomConstants.PendingCompound11;
            else
            {
                sception_1 = new parser.sexpressions.compounds.Compound(AtomConstants.NullUpper, parser.sexpressions.compounds.Compound.nil);
                AtomConstants.PendingCompound11 = sception_1;
            }
            return test_o.apply(sception_1, null, globals).flatmap(new ifinternalfunction(560, 559, this, env, globals));
        }
        /// <summary>
        /// Set only by the constructor; selects the case in apply.
        /// </summary>
        private int closureid = 0;
        public ExpressionMatcherClosure(int cid, eval.environments.Environment env, eval.Globals globals) : 
                base(env)
        {
            closureid = cid;
        }
        /// <summary>
        /// For ids 1 to 3 the Match method's result becomes frame, so a failed match leaves it as
        /// the empty stream and skips the body.
        /// </summary>
        public override eval.streams.Flowable apply(parser.sexpressions.compounds.Compound args, eval.streams.Flowable exp, eval.Globals globals)
        {
            Flowable res = null;
            Flowable frame = null;
            switch (closureid)
            {
                case 0:
                    if ((args == parser.sexpressions.compounds.Compound.nil))
                    {
                        frame = PairFrame.nil;
                        res = EvaluateBodyCase(env.adjoin((Frame)frame.getHead()), globals);
                    }
                    else
                        frame = eval.streams.KStream.theEmptyStream;
                    break;
                
                case 1:
                    frame = MatchSymbolAtom(args, env, globals);
                    if ((frame != eval.streams.KStream.theEmptyStream))
                        res = ApplyRightOperand(env.adjoin((Frame)frame.getHead()), globals);
                    break;
                
                case 2:
                    frame = MatchSymbolOrTyped(args, env, globals);
                    if ((frame != eval.streams.KStream.theEmptyStream))
                        res = EvaluateBinding(env.adjoin((Frame)frame.getHead()), globals);
                    break;
                
                case 3:
                    frame = MatchTypedArgument(args, env, globals);
                    if ((frame != eval.streams.KStream.theEmptyStream))
                        res = ApplyNilResult(env.adjoin((Frame)frame.getHead()), globals);
                    break;
                
            }
            // Same mismatch fallback as ListStateClosure: the empty stream for CallXOperator, exp
            // itself for a SymbolAtom, and otherwise OutOfTheLanguageException.
            if ((frame == eval.streams.KStream.theEmptyStream))
                if ((exp == TranslatorSymbols.CallXOperator))
                    res = eval.streams.KStream.theEmptyStream;
                else
                    if ((exp is parser.sexpressions.atoms.SymbolAtom))
                    res = exp;
                else
                    throw new exceptions.OutOfTheLanguageException(exp);
            return res;
        }
    }
    
    /// <summary>
    /// Type constructor whose execbody defines the state slots and procedures that the closures
    /// above look up by symbol, including TypeSymbol, Handle, ContextClassification, CalcType and
    /// CalcHandle.
    /// </summary>
    [Serializable]
    public class BootstrapTypeConstructor : parser.sexpressions.atoms.TypeConstructor
    {
        
        /// <summary>
        /// Order matters: core bindings first, then slots set to nil, then values derived from
        /// existing bindings, then closures. Each definition is forced at once so it takes effect
        /// now; the last is returned unforced and execbody forces it.
        /// </summary>
        public Flowable RegisterBindings(eval.environments.Environment env, eval.Globals globals)
        {
            // Forces TypeSymbol and GetExpType into the environment before the remaining slots are
            // added.
            Flowable test_o = RegisterCoreBindings(env, globals);
            test_o.forceAllSolutions();
            ((Sexp)env.defineVariable(TranslatorSymbols.Handle, parser.sexpressions.compounds.Compound.nil)).forceAllSolutions();
            ((Sexp)env.defineVariable(TranslatorSymbols.CompleteName, parser.sexpressions.compounds.Compound.nil)).forceAllSolutions();
            ((Sexp)env.defineVariable(TranslatorSymbols.Parent, parser.sexpressions.compounds.Compound.nil)).forceAllSolutions();
            ((Sexp)env.defineVariable(TranslatorSymbols.Path, parser.sexpressions.compounds.Compound.nil)).forceAllSolutions();
            ((Sexp)env.defineVariable(TranslatorSymbols.FromUserQuery, parser.sexpressions.compounds.Compound.nil)).forceAllSolutions();
            ((Sexp)env.defineVariable(TranslatorSymbols.ContextClassification, env.lookupVariable(TranslatorSymbols.ExpressionName))).forceAllSolutions();
            ((Sexp)env.defineVariable(TranslatorSymbols.ParametersList, env.lookupVariable(TranslatorSymbols.Segment).apply(parser.sexpressions.compounds.Compound.nil, null, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(TranslatorSymbols.GetHandle, new ConstraintClosure(1, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(TranslatorSymbols.GetCompleteName, new ConstraintClosure(2, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(TranslatorSymbols.GetParent, new ConstraintClosure(4, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(TranslatorSymbols.IsFromUserQuery, new SolverClosure(0, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(TranslatorSymbols.SetContextClassification, new SolverClosure(2, env, globals))).forceAllSolutions();
            // The Flowable for the final definition is returned so the caller decides when to
            // force it.
            return env.defineVariable(TranslatorSymbols.SetParametersList, new SolverClosure(3, env, globals));
        }
        
        /// <summary>
        /// Starts TypeSymbol as nil, which is the value RefreshListState later tests with
        /// NullQuery, and binds GetExpType to ConstraintClosure 0.
        /// </summary>
        public Flowable RegisterCoreBindings(eval.environments.Environment env, eval.Globals globals)
        {
            ((Sexp)env.defineVariable(TranslatorSymbols.TypeSymbol, parser.sexpressions.compounds.Compound.nil)).forceAllSolutions();
            return env.defineVariable(TranslatorSymbols.GetExpType, new ConstraintClosure(0, env, globals));
        }
        
        /// <summary>
        /// Binds functor to a new instance. The constructor also binds VjExpression to the same
        /// instance in env, so the instance is reachable under both names.
        /// </summary>
        public static Flowable Install(SymbolAtom functor, eval.environments.Environment env, eval.Globals globals)
        {
            return env.defineVariable(functor, new BootstrapTypeConstructor(env, globals));
        }
        
        /// <summary>
        /// Passes ParenthesisDollar to the base constructor and records the environment, globals
        /// and VjExpression as the type.
        /// </summary>
        public BootstrapTypeConstructor(eval.environments.Environment e, eval.Globals g) : 
                base(TranslatorSymbols.ParenthesisDollar)
        {
            env = e;
            globals = g;
            type = TranslatorSymbols.VjExpression;
            e.defineVariable(TranslatorSymbols.VjExpression, this);
        }
        /// <summary>
        /// Accepts exactly one element and binds Expression to it. For example, (e) gives a frame
        /// with Expression bound to e, while () or (a b) gives the empty stream.
        /// </summary>
        public override eval.streams.Flowable match(parser.sexpressions.compounds.Compound exp, eval.environments.Environment env, eval.Globals globals)
        {
            Frame frame = PairFrame.nil;
            if (((exp != parser.sexpressions.compounds.Compound.nil) 
                        && (exp.cdr == parser.sexpressions.compounds.Compound.nil)))
            {
                frame = frame.addBinding(new Binding(TranslatorSymbols.Expression, exp.car));
                return frame;
            }
            else
                return eval.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Runs RegisterBindings to completion first so the slots exist. It then binds four
        /// ProcedureClosure instances, ids 0 to 3, whose definitions are not forced here.
        /// </summary>
        public override void execbody(eval.environments.Environment env, eval.Globals globals)
        {
            RegisterBindings(env, globals).forceAllSolutions();
            env.defineVariable(TranslatorSymbols.CalcType, new ProcedureClosure(0, env, globals));
            env.defineVariable(TranslatorSymbols.CalcHandle, new ProcedureClosure(1, env, globals));
            env.defineVariable(TranslatorSymbols.Trans, new ProcedureClosure(2, env, globals));
            env.defineVariable(TranslatorSymbols.ToType, new ProcedureClosure(3, env, globals));
        }
    }
}
