using System;
using System.IO;

namespace App {
    /// <summary>
    /// Least-squares fitter of the engine: Levenberg-Marquardt with a finite-difference Jacobian.
    /// </summary>
    internal static class CurveFitter {

        /// <summary>
        /// Fits the npar parameters in x (start guess in, best fit out) so that the sum of squares of
        /// the m residuals written by f is least. pars and cfg may be null. Per parameter, pars gives
        /// Index (non-zero: fixed, left out of the fit), Indices/Values (lower and upper limit, used
        /// when the flag is non-zero; the parameter is clamped into them), Start (absolute
        /// difference step), End (relative step) and Rows (side: -1 backward, 2 both ways, else
        /// forward). cfg gives Alpha/Beta/Gamma (relative tolerances on the sum of squares, on the
        /// step and on the gradient), Delta (relative precision of f), FirstCount (most
        /// iterations) and SecondCount (most calls of f); zero takes the default.
        /// res receives the residuals at the fit (Weights), the final and starting sum of squares
        /// (Mean, Deviation) and the counts: iterations, calls of f, the return code, parameters,
        /// free parameters, parameters at a limit and residuals.
        /// Returns 1 (sum of squares settled), 2 (step settled), 4 (gradient settled) or 5 (iterations
        /// or calls used up); a negative value of f is returned as it is, and 0 means
        /// bad input (no free parameter or fewer residuals than free parameters).
        /// </summary>
        internal static int Fit(MPFitLib.mp_func f, int m, int npar, double[] x, WorkingState[] pars, ModelParameters cfg, object prv, ref SimulationState res, TextWriter log) {
            double ftol = cfg != null && cfg.Alpha > 0 ? cfg.Alpha : 1e-10;
            double xtol = cfg != null && cfg.Beta > 0 ? cfg.Beta : 1e-10;
            double gtol = cfg != null && cfg.Gamma > 0 ? cfg.Gamma : 1e-10;
            double relStep = Math.Sqrt(Math.Max(cfg != null ? cfg.Delta : 0, 2.2204460492503131e-16));
            int maxIter = cfg != null && cfg.FirstCount > 0 ? cfg.FirstCount : 200;
            int maxCalls = cfg != null && cfg.SecondCount > 0 ? cfg.SecondCount : int.MaxValue;

            double[] lower = new double[npar];
            double[] upper = new double[npar];
            int[] free = new int[npar];
            int nfree = 0;
            for (int j = 0; j < npar; j++) {
                WorkingState p = pars != null ? pars[j] : null;
                lower[j] = p != null && p.Indices[0] != 0 ? p.Values[0] : double.NegativeInfinity;
                upper[j] = p != null && p.Indices[1] != 0 ? p.Values[1] : double.PositiveInfinity;
                x[j] = Math.Min(Math.Max(x[j], lower[j]), upper[j]);
                if (p == null || p.Index == 0) {
                    free[nfree++] = j;
                }
            }
            if (nfree == 0 || m < nfree) {
                return 0;
            }

            int calls = 0;
            double[] fvec = new double[m];
            int status = Evaluate(f, x, fvec, prv, ref calls);
            if (status < 0) {
                return status;
            }
            double chi2 = SumOfSquares(fvec);
            double startChi2 = chi2;
            double lambda = 1e-3;
            double[,] jac = new double[m, nfree];
            double[] trialX = new double[npar];
            double[] trialF = new double[m];
            double[] backF = new double[m];
            int iter = 0;
            status = 0;
            while (status == 0) {
                if (chi2 == 0) {
                    status = 1;
                    break;
                }
                if (iter >= maxIter || calls >= maxCalls) {
                    status = 5;
                    break;
                }
                iter++;
                // Jacobian by differences, one free parameter at a time.
                for (int k = 0; k < nfree; k++) {
                    int j = free[k];
                    WorkingState p = pars != null ? pars[j] : null;
                    double h = relStep * Math.Abs(x[j]);
                    if (p != null && p.Start > 0) {
                        h = p.Start;
                    } else if (p != null && p.End > 0) {
                        h = p.End * Math.Abs(x[j]);
                    }
                    if (h == 0) {
                        h = relStep;
                    }
                    bool twoSided = p != null && p.Rows == 2;
                    if ((p != null && p.Rows == -1) || x[j] + h > upper[j]) {
                        h = -h;
                    }
                    Array.Copy(x, trialX, npar);
                    trialX[j] = x[j] + h;
                    status = Evaluate(f, trialX, trialF, prv, ref calls);
                    if (status >= 0 && twoSided) {
                        trialX[j] = x[j] - h;
                        status = Evaluate(f, trialX, backF, prv, ref calls);
                    }
                    if (status < 0) {
                        return status;
                    }
                    for (int i = 0; i < m; i++) {
                        jac[i, k] = twoSided ? (trialF[i] - backF[i]) / (2 * h) : (trialF[i] - fvec[i]) / h;
                    }
                }
                status = 0;

                // Normal equations: a = J'J, g = J'f.
                double[,] a = new double[nfree, nfree];
                double[] g = new double[nfree];
                bool[] held = new bool[nfree];
                double fnorm = Math.Sqrt(chi2);
                double gradCos = 0;
                for (int k = 0; k < nfree; k++) {
                    for (int l = 0; l <= k; l++) {
                        double sum = 0;
                        for (int i = 0; i < m; i++) {
                            sum += jac[i, k] * jac[i, l];
                        }
                        a[k, l] = sum;
                        a[l, k] = sum;
                    }
                    for (int i = 0; i < m; i++) {
                        g[k] += jac[i, k] * fvec[i];
                    }
                    // A parameter at a limit whose descent points past it is held this iteration.
                    int j = free[k];
                    held[k] = (x[j] == lower[j] && g[k] > 0) || (x[j] == upper[j] && g[k] < 0);
                    if (a[k, k] > 0 && !held[k]) {
                        gradCos = Math.Max(gradCos, Math.Abs(g[k]) / (Math.Sqrt(a[k, k]) * fnorm));
                    }
                }
                if (gradCos <= gtol) {
                    status = 4;
                    break;
                }

                // Raise the damping until a step lowers the sum of squares.
                while (true) {
                    double[,] damped = new double[nfree, nfree];
                    double[] rhs = new double[nfree];
                    for (int k = 0; k < nfree; k++) {
                        for (int l = 0; l < nfree; l++) {
                            damped[k, l] = held[k] || held[l] ? 0 : a[k, l];
                        }
                        damped[k, k] = (held[k] ? 0 : a[k, k]) + lambda * (a[k, k] > 0 ? a[k, k] : 1);
                        rhs[k] = held[k] ? 0 : -g[k];
                    }
                    double[] delta = Solve(damped, rhs);
                    double stepNorm = 0;
                    double xNorm = 0;
                    Array.Copy(x, trialX, npar);
                    if (delta != null) {
                        for (int k = 0; k < nfree; k++) {
                            int j = free[k];
                            trialX[j] = Math.Min(Math.Max(x[j] + delta[k], lower[j]), upper[j]);
                            stepNorm += (trialX[j] - x[j]) * (trialX[j] - x[j]);
                            xNorm += x[j] * x[j];
                        }
                    }
                    bool smallStep = delta != null && Math.Sqrt(stepNorm) <= xtol * (Math.Sqrt(xNorm) + xtol);
                    if (delta != null && !smallStep) {
                        status = Evaluate(f, trialX, trialF, prv, ref calls);
                        if (status < 0) {
                            return status;
                        }
                        status = 0;
                        double trialChi2 = SumOfSquares(trialF);
                        if (trialChi2 < chi2) {
                            bool settled = (chi2 - trialChi2) <= ftol * chi2;
                            Array.Copy(trialX, x, npar);
                            Array.Copy(trialF, fvec, m);
                            chi2 = trialChi2;
                            lambda = Math.Max(lambda / 10, 1e-12);
                            if (settled) {
                                status = 1;
                            }
                            break;
                        }
                    }
                    if (smallStep || lambda > 1e16) {
                        status = 2;
                        break;
                    }
                    if (calls >= maxCalls) {
                        status = 5;
                        break;
                    }
                    lambda *= 10;
                }
                if (log != null) {
                    log.WriteLine("CurveFitter iteration " + iter + ": chi2 = " + chi2.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
                }
            }

            // The residuals are taken again at the fitted parameters, so a callback that keeps
            // state ends on the fit and not on the last trial.
            int last = Evaluate(f, x, fvec, prv, ref calls);
            if (last < 0) {
                return last;
            }
            chi2 = SumOfSquares(fvec);
            int pegged = 0;
            for (int j = 0; j < npar; j++) {
                if (x[j] == lower[j] || x[j] == upper[j]) {
                    pegged++;
                }
            }
            if (res.Weights == null || res.Weights.Length < m) {
                res.Weights = new double[m];
            }
            Array.Copy(fvec, res.Weights, m);
            res.Mean = chi2;
            res.Deviation = startChi2;
            res.Count = iter;
            res.Iterations = calls;
            res.Order = status;
            res.Level = npar;
            res.Step = nfree;
            res.Phase = pegged;
            res.Mode = m;
            return status;
        }

        private static int Evaluate(MPFitLib.mp_func f, double[] p, double[] residuals, object prv, ref int calls) {
            // Residuals the callback leaves unwritten count as zero.
            Array.Clear(residuals, 0, residuals.Length);
            calls++;
            return f(p, residuals, null, prv);
        }

        private static double SumOfSquares(double[] values) {
            double sum = 0;
            foreach (double v in values) {
                sum += v * v;
            }
            return sum;
        }

        /// <summary>
        /// Gaussian elimination with partial pivoting; a is overwritten. Returns null when a is
        /// singular.
        /// </summary>
        private static double[] Solve(double[,] a, double[] b) {
            int n = b.Length;
            for (int c = 0; c < n; c++) {
                int pivot = c;
                for (int r = c + 1; r < n; r++) {
                    if (Math.Abs(a[r, c]) > Math.Abs(a[pivot, c])) {
                        pivot = r;
                    }
                }
                if (a[pivot, c] == 0) {
                    return null;
                }
                for (int k = 0; k < n; k++) {
                    double t = a[c, k];
                    a[c, k] = a[pivot, k];
                    a[pivot, k] = t;
                }
                double tb = b[c];
                b[c] = b[pivot];
                b[pivot] = tb;
                for (int r = c + 1; r < n; r++) {
                    double factor = a[r, c] / a[c, c];
                    for (int k = c; k < n; k++) {
                        a[r, k] -= factor * a[c, k];
                    }
                    b[r] -= factor * b[c];
                }
            }
            double[] x = new double[n];
            for (int r = n - 1; r >= 0; r--) {
                double sum = b[r];
                for (int k = r + 1; k < n; k++) {
                    sum -= a[r, k] * x[k];
                }
                x[r] = sum / a[r, r];
            }
            return x;
        }
    }
}
