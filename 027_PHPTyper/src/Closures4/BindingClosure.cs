/*
 * Provides a closure over a captured environment whose behaviour depends on an integer id. Id 1
 * accepts exactly one argument, binds it to KeySymbol and calls the recall operation with that
 * key. Id 0 accepts exactly two arguments, binds them to KeySymbol and ValSymbol and calls the
 * record operation with both. In each case the bindings go into a new frame that is adjoined to
 * the captured environment, and the evaluation step reads them back from there. If the argument
 * count does not fit, apply uses the expression it was passed to decide what to return.
 */
namespace PHPTyper.Closures4 {
    using System;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.matcher;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.exceptions;
    using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
      
    [Serializable()]
    public class BindingClosure : ClosureAtom {

        /// <summary>
        /// Chooses the branch in apply: 1 means one argument and recall, 0 means two arguments and
        /// record, and no other value is handled.
        /// </summary>
        private int closureid = 0;

        public BindingClosure(int cid, Environment env, Globals globals) : base(env) {
            this.closureid = cid;
        }

        public override Flowable apply(Compound args, Flowable exp, Globals globals) {
            Flowable temp_1330 = null;
            Flowable temp_1331 = null;
            
            switch (this.closureid) {
                // The bind step returns either a frame or the empty stream; only a frame's head is
                // adjoined and evaluated.
                case 1: temp_1331 = this.BindSingleArgument(args,env,globals);
                    if (temp_1331 != KStream.theEmptyStream) {
                    temp_1330 = (this.EvaluateSingleArgument(env.adjoin((Frame)temp_1331.getHead()),globals));
                    }
                    break;
                case 0: temp_1331 = this.BindTwoArguments(args,env,globals);
                    if (temp_1331 != KStream.theEmptyStream) {
                    temp_1330 = (this.EvaluateTwoArguments(env.adjoin((Frame)temp_1331.getHead()),globals));
                    }
                    break;
            }
            
            // Reached when the argument count does not match. If exp is CallXOperatorSymbol the
            // result is the empty stream, any other symbol is returned unchanged, and any
            // non-symbol throws OutOfTheLanguageException. Example: id 1 with args (a b) fails to
            // bind, so a symbol exp is returned.
            if (temp_1331 == KStream.theEmptyStream) {
               if (exp == Symbols.CallXOperatorSymbol) {temp_1330 = KStream.theEmptyStream;}
               else if (exp is SymbolAtom) {temp_1330 = exp;}
               else {throw new OutOfTheLanguageException(exp);}
            }
            
            return temp_1330;
        }
        /// <summary>
        /// Succeeds only for a list of exactly one element: (k) binds KeySymbol to k, while () and
        /// (k v) both give the empty stream.
        /// </summary>
        public Flowable BindSingleArgument(Compound exp, Environment env, Globals globals) { 
            Frame frame = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil) {
            frame = frame.addBinding(new Binding(Symbols.KeySymbol,(Flowable)exp.car));
            return frame;}
            else {return KStream.theEmptyStream;}
        }
        public Flowable EvaluateSingleArgument(Environment env, Globals globals) { 
            // Builds the one-element list (key) with crossCons and applies to it what
            // the_sexecuting returns for RecallTypeSymbol and the value of SolvedTypesStarSymbol.
            return MUtils.the_sexecuting(Symbols.RecallTypeSymbol,env.lookupVariable(Symbols.SolvedTypesStarSymbol)).apply(env.lookupVariable(Symbols.KeySymbol).crossCons((Flowable)Compound.nil),null,globals);
        }
        public Flowable BindTwoArguments(Compound exp, Environment env, Globals globals) { 
            Frame frame = PairFrame.nil;
            // Example: (k v) binds KeySymbol to k, then moves to the cdr and binds ValSymbol to v;
            // any other length gives the empty stream.
            if (exp.Length() == 2) {
            frame = frame.addBinding(new Binding(Symbols.KeySymbol,(Flowable)exp.car));
            exp = exp.cdr;
            frame = frame.addBinding(new Binding(Symbols.ValSymbol,(Flowable)exp.car));
            exp = exp.cdr;
            return frame;}
            else {return KStream.theEmptyStream;}
        }
        public Flowable EvaluateTwoArguments(Environment env, Globals globals) { 
            // Applies the record operation to the list (key val), which is built from the inside
            // out with crossCons.
            return MUtils.the_sexecuting(Symbols.RecordTypeSymbol,env.lookupVariable(Symbols.SolvedTypesStarSymbol)).apply(env.lookupVariable(Symbols.KeySymbol).crossCons(env.lookupVariable(Symbols.ValSymbol).crossCons((Flowable)Compound.nil)),null,globals);
        }
    
    }
}
